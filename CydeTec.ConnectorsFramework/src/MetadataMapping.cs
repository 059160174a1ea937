/*
 * Pairs a metadata field with the text value to write to it, and renders the pair as
 * DisplayName=Value for logs and plan strings.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Core.Xml;

namespace CydeTec.ConnectorsFramework
{
    internal class MetadataMapping : IMetadataMapping
    {
        private const string ToStringTemplate = "{0}={1}";

        /// <summary>
        /// Both arguments are required and rejected by Guard when null, so Field and Value are
        /// never null afterwards.
        /// </summary>
        internal MetadataMapping(IMetadataField field, string value)
        {
            Guard.NotNull(() => field, field);
            Guard.NotNull(() => value, value);

            Field = field;
            Value = value;
        }

        public IMetadataField Field { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            // The value passes through XmlUtils.Unescape before formatting.
            // MetadataMappingPlan.ToString joins these strings with ';'.
            return ToStringTemplate.FormatWith(Field.DisplayName, XmlUtils.Unescape(Value));
        }
    }
}
