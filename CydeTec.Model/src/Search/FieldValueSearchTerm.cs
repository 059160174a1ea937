/*
 * String-valued term for a field's value; UniqueName is the normalised field name with no template
 * added.
 */
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Search
{
    public class FieldValueSearchTerm : FieldSearchTerm
    {
        public FieldValueSearchTerm(FieldDefinition field) 
            : base(SearchTermType.CalculatedField)
        {
            Name = field.Name;
            UniqueName = FieldSearchTerm.GetUniqueName(field.Name);
            // Every value term allows search, has-field search and drilldown.
            Operations = SearchOperation.Search | SearchOperation.Has | SearchOperation.SupportsDrilldown;

            // Classification is added only for fields marked for classification whose FieldType is
            // neither of these two strings; the comparison is exact and case-sensitive.
            if (field.IsForClassification && field.FieldType != "All values classification" && field.FieldType != "First value classification")
            {
                Operations |= SearchOperation.Classification;
            }

            DataType = SearchTermDataType.String;

            Field = field;
        }
    }
}
