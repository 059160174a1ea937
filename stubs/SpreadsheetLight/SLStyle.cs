// Stand-in for SpreadsheetLight's SLStyle, SLAlignment and SLWorksheetStatistics (the library is not
// served): only the members CydeTec.IO calls.
using DocumentFormat.OpenXml.Spreadsheet;

namespace SpreadsheetLight
{
    /// <summary>
    /// A cell style: a number format code and a horizontal alignment.
    /// </summary>
    public class SLStyle
    {
        public string FormatCode { get; set; }

        public SLAlignment Alignment { get; set; }
    }

    public class SLAlignment
    {
        public HorizontalAlignmentValues Horizontal { get; set; }
    }

    /// <summary>
    /// The used range of a worksheet; both indexes are 1-based, and -1 on an empty sheet.
    /// </summary>
    public class SLWorksheetStatistics
    {
        internal SLWorksheetStatistics(int numberOfRows, int endColumnIndex)
        {
            NumberOfRows = numberOfRows;
            EndColumnIndex = endColumnIndex;
        }

        public int NumberOfRows { get; }

        public int EndColumnIndex { get; }
    }
}
