/*
 * Pairs a field definition with a string value and two match counts. The constructors that take an
 * id and name wrap them in a SkeletonFieldDefinition, whose IsValueValid always returns true, so
 * IsValid depends on the kind of field attached.
 */
namespace CydeTec.Model.MetaData
{
    public class MetadataValue
    {
        public FieldDefinition Field { get; set; }

        public string FieldValue { get; set; }

        public int TotalMatchCount { get; set; }

        public int DistinctMatchCount { get; set; }

        public MetadataValue(FieldDefinition field, string fieldValue, int totalMatchCount = 0, int distinctMatchCount = 0)
        {
            Field = field;
            FieldValue = fieldValue;
            TotalMatchCount = totalMatchCount;
            DistinctMatchCount = distinctMatchCount;
        }

        public MetadataValue(int fieldId, string fieldName, string fieldValue, int totalMatchCount = 0, int distinctMatchCount = 0)
			: this(fieldId, fieldName, fieldValue, null, totalMatchCount, distinctMatchCount)
        {
        }

        public MetadataValue(int fieldId, string fieldName, string fieldValue, string fieldType, int totalMatchCount = 0, int distinctMatchCount = 0)
        {
            Field = new SkeletonFieldDefinition{Id = fieldId, Name = fieldName, FieldType = fieldType};
            FieldValue = fieldValue;
            TotalMatchCount = totalMatchCount;
            DistinctMatchCount = distinctMatchCount;
        }

        /// <summary>
        /// For example, FieldValue "a" with AppendValue("b") becomes "a,b". A null FieldValue
        /// formats as empty, so appending to it gives ",b".
        /// </summary>
        public void AppendValue(string value, string separator = ",")
        {
            FieldValue = string.Format("{0}{1}{2}", FieldValue, separator, value);
        }

        public bool IsValid()
        {
            return Field.IsValueValid(FieldValue);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is MetadataValue))
            {
                return false;
            }

            return Equals(obj as MetadataValue);
        }

        public bool Equals(MetadataValue other)
        {
            // The field is compared by Id only, and the value by exact, case-sensitive string
            // equality.
            return Field.Equals(other.Field) && FieldValue.Equals(other.FieldValue);
        }

        public override int GetHashCode()
        {
            return Field.GetHashCode() * FieldValue.GetHashCode();
        }
    }
}
