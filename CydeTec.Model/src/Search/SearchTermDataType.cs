/*
 * Lists the data types a search term can hold, each with a display label.
 */
using System.ComponentModel;

namespace CydeTec.Model.Search
{
    public enum SearchTermDataType
    {
        Unitialized,

        [Description("Text")]
        String = 1,

        [Description("Numeric")]
        Int = 2,

        /// <summary>
        /// String through Boolean are distinct powers of two, from 1 to 64. Int and Long share the
        /// Numeric label.
        /// </summary>
        [Description("Numeric")]
        Long = 1 << 2,

        [Description("Age")]
        Age = 1 << 3,

        [Description("Date Time")]
        DateTime = 1 << 4,

        [Description("Fixed List")]
        Enum = 1 << 5,

        [Description("Boolean")]
        Boolean = 1 << 6
    }
}
