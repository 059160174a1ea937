/*
 * Collects the field-to-value mappings planned for one file, plus any errors found while building
 * the plan. Mappings are keyed by field name, so each name can be mapped only once. The plan
 * renders as "name=value;name=value" only when it is valid and non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CydeTec.ConnectorsFramework
{
    public class MetadataMappingPlan : IMetadataMappingPlan
    {
        public MetadataMappingPlan()
        {
            // The name comparer is assigned by its field initializer, which runs before this
            // constructor body, so it is ready here.
            _mappings = new Dictionary<IMetadataField, IMetadataMapping>(_fieldNameComparer);
            _mappingErrors = new List<string>();

            IsValid = true;
        }

        public IEnumerable<IMetadataMapping> Mappings
        {
            get { return _mappings.Values; }
        }

        public void AddMapping(IMetadataField field, string value)
        {
            // Duplicates are detected by Name, not by object identity, so two distinct field
            // objects with the same name conflict and the second add throws.
            if (_mappings.ContainsKey(field))
                throw new ArgumentException(string.Format("Duplicate mapping! File already contains a mapping for {0}", field.Name));

            _mappings.Add(field, new MetadataMapping(field, value));
        }

        public void AddMappingError(string error)
        {
            _mappingErrors.Add(error);
        }

        public string GetMappingErrors()
        {
            // Errors are joined with "; ", for example "a; b"; with no errors the result is an
            // empty string.
            return string.Join("; ", _mappingErrors);
        }

        /// <summary>
        /// Starts true and is never changed by this class; callers clear it to suppress output from
        /// ToString.
        /// </summary>
        public bool IsValid { get; set; }

        public override string ToString()
        {
            // An invalid or empty plan yields an empty string, so callers cannot tell these two
            // cases apart from the text.
            if (!IsValid || !_mappings.Any()) return string.Empty;

            var builder = new StringBuilder();
            foreach (var mapping in Mappings)
            {
                // Separator goes before every mapping except the first, e.g.
                // "Author=Ann;Title=Q1".
                if (builder.Length > 0)
                {
                    builder.Append(';');
                }
                builder.Append(mapping);
            }

            return builder.ToString();
        }

        internal class FieldNameComparer : IEqualityComparer<IMetadataField>
        {
            public bool Equals(IMetadataField x, IMetadataField y)
            {
                // Plain string.Equals is ordinal and case-sensitive, so "Title" and "title" are
                // different keys.
                return x.Name.Equals(y.Name);
            }

            public int GetHashCode(IMetadataField obj)
            {
                return obj.Name.GetHashCode();
            }
        }

        private readonly IDictionary<IMetadataField, IMetadataMapping> _mappings;
        private readonly List<string> _mappingErrors;
        private readonly FieldNameComparer _fieldNameComparer = new FieldNameComparer();
    }
}
