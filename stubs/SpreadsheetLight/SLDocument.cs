// Stand-in for SpreadsheetLight's SLDocument (the library is not served): only the members CydeTec.IO
// calls. It holds one worksheet in memory, reads the first sheet of an existing .xlsx and writes a
// real .xlsx, both through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace SpreadsheetLight
{
    public class SLDocument : IDisposable
    {
        private const string GeneralFormat = "General";

        // The number formats that a workbook may use by id without declaring them (ECMA-376 18.8.30).
        private static readonly IDictionary<uint, string> BuiltInFormats = new Dictionary<uint, string>
        {
            { 0, GeneralFormat }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" },
            { 9, "0%" }, { 10, "0.00%" }, { 11, "0.00E+00" }, { 12, "# ?/?" }, { 13, "# ??/??" },
            { 14, "mm-dd-yy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" },
            { 18, "h:mm AM/PM" }, { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" },
            { 22, "m/d/yy h:mm" }, { 37, "#,##0 ;(#,##0)" }, { 38, "#,##0 ;[Red](#,##0)" },
            { 39, "#,##0.00;(#,##0.00)" }, { 40, "#,##0.00;[Red](#,##0.00)" }, { 45, "mm:ss" },
            { 46, "[h]:mm:ss" }, { 47, "mmss.0" }, { 48, "##0.0E+0" }, { 49, "@" }
        };

        private readonly SortedDictionary<int, SortedDictionary<int, Cell>> _rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();
        private readonly IDictionary<int, SLStyle> _columnStyles = new Dictionary<int, SLStyle>();
        private string _sheetName = DefaultFirstSheetName;

        public static string DefaultFirstSheetName => "Sheet1";

        /// <summary>
        /// Kept for the callers that set it; this implementation always throws on errors.
        /// </summary>
        public bool ThrowExceptionsIfAny { get; set; }

        public SLDocument()
        {
        }

        /// <summary>
        /// Loads the first worksheet of the .xlsx in the stream; the stream stays open.
        /// </summary>
        public SLDocument(Stream stream)
        {
            using (var document = SpreadsheetDocument.Open(stream, false))
            {
                var workbookPart = document.WorkbookPart;
                // Only the first sheet is kept, so SaveAs writes a workbook with just this one
                // sheet, whereas SpreadsheetLight keeps the file's other sheets.
                var sheet = workbookPart.Workbook.Sheets.Elements<Sheet>().First();
                var worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
                var sharedStrings = workbookPart.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(i => i.InnerText).ToList();
                var stylesheet = workbookPart.WorkbookStylesPart?.Stylesheet;
                _sheetName = sheet.Name;

                foreach (var cell in worksheetPart.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>())
                {
                    ParseReference(cell.CellReference, out var row, out var column);
                    var value = cell.CellValue?.Text;
                    var isNumber = cell.DataType == null || cell.DataType.Value == CellValues.Number;

                    if (cell.DataType?.Value == CellValues.SharedString && sharedStrings != null)
                    {
                        value = sharedStrings[int.Parse(value, CultureInfo.InvariantCulture)];
                    }
                    else if (cell.DataType?.Value == CellValues.InlineString)
                    {
                        value = cell.InlineString?.InnerText;
                    }

                    SetCell(row, column, new Cell(value, isNumber && value != null) { FormatCode = GetFormatCode(stylesheet, cell.StyleIndex) });
                }
            }
        }

        public bool RenameWorksheet(string oldName, string newName)
        {
            if (!string.Equals(oldName, _sheetName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            _sheetName = newName;
            return true;
        }

        public bool SetCellValue(int row, int column, string value)
        {
            return SetCell(row, column, new Cell(value, false));
        }

        public bool SetCellValue(int row, int column, long value)
        {
            return SetCell(row, column, new Cell(value.ToString(CultureInfo.InvariantCulture), true));
        }

        public bool SetCellValue(int row, int column, decimal value)
        {
            return SetCell(row, column, new Cell(value.ToString(CultureInfo.InvariantCulture), true));
        }

        public bool SetCellValue(int row, int column, DateTime value)
        {
            return SetCell(row, column, new Cell(value.ToOADate().ToString("R", CultureInfo.InvariantCulture), true));
        }

        /// <summary>
        /// Styles the whole column: cells without a style of their own take it when saved.
        /// </summary>
        public bool SetColumnStyle(int column, SLStyle style)
        {
            _columnStyles[column] = style;
            return true;
        }

        public SLWorksheetStatistics GetWorksheetStatistics()
        {
            if (_rows.Count == 0)
            {
                return new SLWorksheetStatistics(-1, -1);
            }

            return new SLWorksheetStatistics(_rows.Keys.Last(), _rows.Values.Max(r => r.Keys.Last()));
        }

        public string GetCellValueAsString(int row, int column)
        {
            return GetCell(row, column)?.Value ?? string.Empty;
        }

        public decimal GetCellValueAsDecimal(int row, int column)
        {
            decimal.TryParse(GetCellValueAsString(row, column), NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
            return value;
        }

        public DateTime GetCellValueAsDateTime(int row, int column)
        {
            var cell = GetCell(row, column);
            if (cell != null && cell.IsNumber && double.TryParse(cell.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var oaDate))
            {
                return DateTime.FromOADate(oaDate);
            }

            DateTime.TryParse(cell?.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value);
            return value;
        }

        /// <summary>
        /// The cell's style, or its column's; the format code is "General" when none is set.
        /// </summary>
        public SLStyle GetCellStyle(int row, int column)
        {
            var style = GetStyle(row, column, GetCell(row, column));
            return new SLStyle { FormatCode = style?.FormatCode ?? GeneralFormat, Alignment = style?.Alignment ?? new SLAlignment() };
        }

        /// <summary>
        /// Writes the worksheet as an .xlsx to the stream and leaves the stream open.
        /// </summary>
        public void SaveAs(Stream stream)
        {
            var buffer = new MemoryStream();
            using (var document = SpreadsheetDocument.Create(buffer, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                var styles = new List<SLStyle>();
                var sheetData = new SheetData();

                foreach (var row in _rows)
                {
                    var xmlRow = new Row { RowIndex = (uint)row.Key };
                    foreach (var cell in row.Value)
                    {
                        xmlRow.Append(ToXmlCell(row.Key, cell.Key, cell.Value, styles));
                    }
                    sheetData.Append(xmlRow);
                }

                var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                worksheetPart.Worksheet = new Worksheet(sheetData);
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = BuildStylesheet(styles);
                workbookPart.Workbook = new Workbook(new Sheets(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = _sheetName }));
            }

            buffer.Position = 0;
            buffer.CopyTo(stream);
        }

        public void Dispose()
        {
            _rows.Clear();
        }

        private DocumentFormat.OpenXml.Spreadsheet.Cell ToXmlCell(int row, int column, Cell cell, IList<SLStyle> styles)
        {
            var xmlCell = new DocumentFormat.OpenXml.Spreadsheet.Cell { CellReference = ColumnName(column) + row };

            if (cell.IsNumber)
            {
                xmlCell.CellValue = new CellValue(cell.Value);
            }
            else
            {
                // Text is written as inline strings, while SpreadsheetLight saves text through the
                // shared string table; the stream constructor reads both forms back.
                xmlCell.DataType = CellValues.InlineString;
                xmlCell.InlineString = new InlineString(new Text(cell.Value ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
            }

            var style = GetStyle(row, column, cell);
            if (style != null)
            {
                if (!styles.Contains(style))
                {
                    styles.Add(style);
                }
                // Index 0 is the default format.
                xmlCell.StyleIndex = (uint)styles.IndexOf(style) + 1;
            }

            return xmlCell;
        }

        private static Stylesheet BuildStylesheet(IList<SLStyle> styles)
        {
            var numberingFormats = new NumberingFormats();
            var cellFormats = new CellFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 });
            // Custom number formats take ids from 164 on.
            var nextFormatId = 164u;

            foreach (var style in styles)
            {
                var formatId = BuiltInFormats.FirstOrDefault(f => f.Value == style.FormatCode).Key;
                if (formatId == 0 && !string.IsNullOrEmpty(style.FormatCode) && style.FormatCode != GeneralFormat)
                {
                    formatId = nextFormatId++;
                    numberingFormats.Append(new NumberingFormat { NumberFormatId = formatId, FormatCode = style.FormatCode });
                }

                var cellFormat = new CellFormat { NumberFormatId = formatId, FontId = 0, FillId = 0, BorderId = 0, ApplyNumberFormat = true };
                if (style.Alignment != null)
                {
                    cellFormat.Alignment = new Alignment { Horizontal = style.Alignment.Horizontal };
                    cellFormat.ApplyAlignment = true;
                }
                cellFormats.Append(cellFormat);
            }

            numberingFormats.Count = (uint)numberingFormats.ChildElements.Count;
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;

            return new Stylesheet(
                numberingFormats,
                new Fonts(new Font()) { Count = 1 },
                new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                new Borders(new Border()) { Count = 1 },
                new CellStyleFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 },
                cellFormats,
                new CellStyles(new CellStyle { Name = "Normal", FormatId = 0, BuiltinId = 0 }) { Count = 1 });
        }

        private static string GetFormatCode(Stylesheet stylesheet, UInt32Value styleIndex)
        {
            var cellFormat = stylesheet?.CellFormats?.Elements<CellFormat>().ElementAtOrDefault((int)(styleIndex?.Value ?? 0));
            var formatId = cellFormat?.NumberFormatId?.Value ?? 0;
            var custom = stylesheet?.NumberingFormats?.Elements<NumberingFormat>().FirstOrDefault(f => f.NumberFormatId?.Value == formatId);

            return custom?.FormatCode?.Value ?? (BuiltInFormats.TryGetValue(formatId, out var code) ? code : GeneralFormat);
        }

        private SLStyle GetStyle(int row, int column, Cell cell)
        {
            // A cell read from a file yields a style with only its number format, so alignment and
            // other formatting from the file are lost, whereas SpreadsheetLight returns the cell's
            // full style.
            if (cell?.FormatCode != null)
            {
                return new SLStyle { FormatCode = cell.FormatCode };
            }

            return _columnStyles.TryGetValue(column, out var style) ? style : null;
        }

        private bool SetCell(int row, int column, Cell cell)
        {
            // Indexes below 1 throw here, unlike SpreadsheetLight, whose SetCellValue returns
            // false for a cell outside the sheet; the upper row and column limits are not checked
            // in this stub.
            if (row < 1 || column < 1)
            {
                throw new ArgumentOutOfRangeException(row < 1 ? nameof(row) : nameof(column));
            }

            if (!_rows.TryGetValue(row, out var cells))
            {
                _rows[row] = cells = new SortedDictionary<int, Cell>();
            }

            cells[column] = cell;
            return true;
        }

        private Cell GetCell(int row, int column)
        {
            return _rows.TryGetValue(row, out var cells) && cells.TryGetValue(column, out var cell) ? cell : null;
        }

        private static string ColumnName(int column)
        {
            var name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        private static void ParseReference(string reference, out int row, out int column)
        {
            var letters = new string(reference.TakeWhile(char.IsLetter).ToArray());
            column = letters.ToUpperInvariant().Aggregate(0, (c, l) => c * 26 + (l - 'A' + 1));
            row = int.Parse(reference.Substring(letters.Length), CultureInfo.InvariantCulture);
        }

        private class Cell
        {
            public Cell(string value, bool isNumber)
            {
                Value = value;
                IsNumber = isNumber;
            }

            public string Value { get; }

            public bool IsNumber { get; }

            /// <summary>
            /// The number format of a cell read from a file; null for cells set in code.
            /// </summary>
            public string FormatCode { get; set; }
        }
    }
}
