/*
 * Search term for a basic metadata field named by a DefaultSearchTermName value: Name is the
 * camel-case formatted value and UniqueName comes from GetDescription. It defaults to the string
 * data type and the Search operation only.
 */
using CydeTec.Core.StringUtils;
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Search
{
    public class DefaultSearchTerm : SearchTerm
    {
        public DefaultSearchTerm(DefaultSearchTermName searchTermName, SearchTermDataType dataType = SearchTermDataType.String, 
            SearchOperation operations = SearchOperation.Search) : base(SearchTermType.BasicMetadata)
        {
            Name = StringFormatters.FormatCamelCase(searchTermName);
            UniqueName = searchTermName.GetDescription();
            DataType = dataType;
            Operations = operations;
        }
    }
}
