/*
 * Base class for calculated field-score terms. It fills Name and UniqueName from the given
 * templates and the field's name, sets the Int data type and no search operations, and keeps the
 * field.
 */
using CydeTec.Model.MetaData;
using System;

namespace CydeTec.Model.Search
{
    public abstract class FieldScoreSearchTerm : FieldSearchTerm
    {
        protected FieldScoreSearchTerm(FieldDefinition field, string nameTemplate, string uniqueNameTemplate) 
            : base(SearchTermType.CalculatedFieldScore)
        {
            // field is read without a null check, so a null field throws here.
            Name = String.Format(nameTemplate, field.Name);
            UniqueName = FieldSearchTerm.GetUniqueName(field.Name, uniqueNameTemplate);
            Operations = SearchOperation.None;

            DataType = SearchTermDataType.Int;

            Field = field;
        }
    }
}
