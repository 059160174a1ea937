/*
 * Resolves property groups and properties by id, or by group name and unique name, and loads
 * everything from the metadata service on first use. Initialize builds both dictionaries from one
 * group list, so a property in the id cache always belongs to a group in the group cache. Once
 * both dictionaries are filled this instance does not call the service again, and later changes in
 * the store are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Services.MetaData;

namespace CydeTec.Model.MetaData
{
    public class ExtractionRulePropertyResolver : IExtractionRulePropertyResolver
    {
        private readonly IMetaDataService _service;
        private IDictionary<int, ExtractionRulePropertyGroup> _groups;
        private IDictionary<int, IExtractionRuleProperty> _properties;

        public ExtractionRulePropertyResolver(IMetaDataService service)
        {
            Guard.NotNull(() => service, service);
            _service = service;
        }

        public ExtractionRulePropertyGroup GetGroupById(int id)
        {
            if (_groups == null)// use lazy initialization to only hit db if necessary
            {
                Initialize();
            }
            // An unknown id throws ArgumentException rather than returning null.
            if (!_groups.ContainsKey(id))
            {
                throw new ArgumentException(string.Format("Property Group with Id {0} does not exist", id));
            }
            return _groups[id];
        }

        public IExtractionRuleProperty GetById(int id)
        {
            if (_properties == null)// use lazy initialization to only hit db if necessary
            {
                Initialize();
            }
            if (!_properties.ContainsKey(id))
            {
                throw new ArgumentException(string.Format("Property with Id {0} does not exist", id));
            }
            return _properties[id];
        }

        public IExtractionRuleProperty GetByClassAndUniqueName(string propertyClass, string uniqueName)
        {
            if (_properties == null)// use lazy initialization to only hit db if necessary
            {
                Initialize();
            }
            // The group name is compared exactly and the unique name ignores case. SingleOrDefault
            // returns null when nothing matches and throws when more than one property matches.
            return _properties.Values.SingleOrDefault(p => p.PropertyGroup.Name == propertyClass && p.UniqueName.Equals(uniqueName, StringComparison.InvariantCultureIgnoreCase));
        }

        private void Initialize()
        {
            var groups = _service.GetExtractionRuleProperties().ToList();
            // ToDictionary throws on a duplicate group id. The property dictionary also throws if
            // two groups hold properties with the same id.
            _groups = groups.ToDictionary(g=>g.Id,g=>g);
            _properties =
                groups.SelectMany(pg => pg.Properties).ToDictionary(p => p.Id, p => p); 
        }
    }
}
