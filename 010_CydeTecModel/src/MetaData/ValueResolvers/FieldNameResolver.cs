using CydeTec.Core;
using CydeTec.Model.Providers.Metadata;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.MetaData.ValueResolvers
{
    /// <summary>
    /// Returns null for an id that has no field definition, so the mapped name can be null.
    /// </summary>
    public class FieldNameResolver : ValueResolver<int, string>
    {
        protected override string ResolveCore(int id)
        {
            var decisionView =
                ServiceLocator.Current.GetService<IFieldDefinitionProvider>().GetFieldDefinition(id);

            if (decisionView != null)
            {
                return decisionView.Name; 
            }
            return null;
        }
    }

    /// <summary>
    /// Fetches all the fields in one provider call. The result has one name per definition
    /// returned, so ids that are not found simply drop out.
    /// </summary>
    public class FieldNamesResolver : ValueResolver<IEnumerable<int>, IEnumerable<string>>
    {
        protected override IEnumerable<string> ResolveCore(IEnumerable<int> ids)
        {
            // No optimization with this approach but should be ok as most
            // of the views won't have that many fields
            return
                ServiceLocator.Current.GetService<IFieldDefinitionProvider>().GetFieldDefinitions(ids, false).Select
                    (f=>f.Name).ToList();
        }
    }
}
