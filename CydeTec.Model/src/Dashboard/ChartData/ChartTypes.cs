/*
 * Internal list of chart kinds. Each one except Uninitialized carries a lowercase Description
 * string that names the chart.
 */
namespace CydeTec.Model.Dashboard.ChartData
{
    internal enum ChartTypes
    {
        Uninitialized = 0,

        [System.ComponentModel.Description("area")]
        Area = 1,

        /// <summary>
        /// Column is implicitly 2, and the members that follow count up to StackedBar at 10.
        /// </summary>
        [System.ComponentModel.Description("column")]
        Column,

        [System.ComponentModel.Description("columnandline")]
        ColumnAndLine,

        [System.ComponentModel.Description("columnlineandarea")]
        ColumnLineAndArea,

        [System.ComponentModel.Description("line")]
        Line,

        [System.ComponentModel.Description("pie")]
        Pie,

        [System.ComponentModel.Description("stackedcolumn")]
        StackedColumn,

        [System.ComponentModel.Description("stackedcolumnandarea")]
        StackedColumnAndArea,

        [System.ComponentModel.Description("spline")]
        Spline,

        [System.ComponentModel.Description("stackedbar")]
        StackedBar
    }
}
