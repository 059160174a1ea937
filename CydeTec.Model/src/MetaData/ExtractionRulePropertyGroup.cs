/*
 * Property group that owns its properties and derives its type from its own id. AddProperty sets
 * the back-reference on each property before storing it, and the resolver's lookup by group name
 * reads that reference, so properties should be attached through AddProperty.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;

namespace CydeTec.Model.MetaData
{
    public class ExtractionRulePropertyGroup
    {
        private readonly ICollection<IExtractionRuleProperty> _properties;

        public ExtractionRulePropertyGroup(int id, string name = null)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Id = id;
            Name = name;
            _properties = new List<IExtractionRuleProperty>();
        }

        public int Id
        {
            get; set;
        }

        public ExtractionRulePropertyGroupType Type
        {
            // Type is a plain cast of Id, so group ids must equal the enum values. An id with no
            // matching enum member still casts without error but equals no named type.
            get { return (ExtractionRulePropertyGroupType)Id; }
        }

        public string ExtractorClass { get; set; }

        public string Name { get; set; }
        public bool HasCustomPropertySupport { get; set; }

        public IEnumerable<IExtractionRuleProperty> Properties
        {
            get { return _properties; }
        }

        public void AddProperty(IExtractionRuleProperty property)
        {
            // Duplicates are not checked, so adding the same property twice stores it twice.
            property.PropertyGroup = this;
            _properties.Add(property);
        }
    }
}
