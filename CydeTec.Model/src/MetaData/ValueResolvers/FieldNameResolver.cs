/*
 * AutoMapper member resolvers that turn field ids into field names. They look up definitions
 * through the field definition provider taken from the service locator.
 */
using CydeTec.Core;
using CydeTec.Model.Providers.Metadata;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.MetaData.ValueResolvers
{
    public class FieldNameResolver : IMemberValueResolver<object, object, int, string>
    {
        public string Resolve(object source, object destination, int id, string destMember, ResolutionContext context)
        {
            // Fetches the provider and one definition per mapped member. An id without a
            // definition yields a null name.
            var fieldDefinition =
                ServiceLocator.Current.GetService<IFieldDefinitionProvider>().GetFieldDefinition(id);

            if (fieldDefinition != null)
            {
                return fieldDefinition.Name; 
            }
            return null;
        }
    }

    public class FieldNamesResolver : IMemberValueResolver<object, object, IEnumerable<int>, List<string>>
    {
        /// <summary>
        /// One provider call covers all ids. Names come back in whatever order the provider returns
        /// its definitions.
        /// </summary>
        public List<string> Resolve(object source, object destination, IEnumerable<int> ids, List<string> destMember, ResolutionContext context)
        {
            // No optimization with this approach but should be ok as most
            // of the views won't have that many fields
            return
                ServiceLocator.Current.GetService<IFieldDefinitionProvider>().GetFieldDefinitions(ids, false).Select
                    (f=>f.Name).ToList();
        }
    }
}
