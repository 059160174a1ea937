/*
 * Builds a one-sheet Excel workbook named Export from rows of boxed values and saves it to the
 * caller's stream. A subclass fills Headers before calling WriteOutput. The header names form the
 * first row, and each header's data type chooses both the column's number format and how each cell
 * in that column is cast. Cells are matched to headers only by position, so every row must list
 * its values in the same order as Headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.Model.MetaData;
using SpreadsheetLight;

namespace CydeTec.IO
{
    public abstract class BaseXlsxWriter
    {
        private readonly SLStyle _dateStyle;
        private readonly SLStyle _integerStyle;
        private readonly SLStyle _decimalStyle;

        /// <summary>
        /// Maps column name to type, in column order. It stays empty unless a subclass fills it,
        /// and with no headers any non-null cell fails in SetCellValue.
        /// </summary>
        protected IDictionary<string, RuleDataType> Headers;


        protected BaseXlsxWriter()
        {
            _dateStyle = new SLStyle { FormatCode = "yyyy/MM/dd", Alignment = new SLAlignment { Horizontal = DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Right } };

            _integerStyle = new SLStyle { FormatCode = "0", Alignment = new SLAlignment { Horizontal = DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Right } };

            _decimalStyle = new SLStyle { FormatCode = "0.00", Alignment = new SLAlignment { Horizontal = DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Right } };

            Headers = new Dictionary<string, RuleDataType>();
        }

        protected void WriteOutput(IEnumerable<IEnumerable<object>> rows, Stream outputStream)
        {
            using (var doc = new SLDocument())
            {
                // Makes SpreadsheetLight throw on errors instead of failing silently.
                doc.ThrowExceptionsIfAny = true;

                doc.RenameWorksheet(SLDocument.DefaultFirstSheetName, "Export");

                var rowNumber = 1;
                var headerCol = 1;

                foreach (var header in Headers)
                {
                    doc.SetCellValue(rowNumber, headerCol, header.Key);

                    SetColumnStyle(header, doc, headerCol);

                    headerCol++;
                }

                // Data begins on row 2 after the header row, or on row 1 when there are no
                // headers.
                if (Headers.Any()) rowNumber++;

                foreach (var row in rows)
                {
                    var colNumber = 1;

                    foreach (var cell in row)
                    {
                        SetCellValue(doc, rowNumber, colNumber, cell);

                        colNumber++;
                    }

                    rowNumber++;
                }

                doc.SaveAs(outputStream);
            }
        }

        private void SetCellValue(SLDocument doc, int rowNumber, int columnNumber, object cell)
        {
            if (cell == null)
            {
                doc.SetCellValue(rowNumber, columnNumber, string.Empty);
                return;
            }

            // Column 3 reads ElementAt(2), which for the process error log is Date (AnyDate), so
            // that cell must hold a DateTime. A row with more cells than Headers makes ElementAt
            // throw.
            var type = Headers.ElementAt(columnNumber - 1).Value;
            switch (type)
            {
                // The direct casts throw InvalidCastException on any other boxed type. Only
                // Integer goes through Convert, so an int 5 and a double 4.6 both become 5.
                case RuleDataType.ENUM:
                case RuleDataType.String:
                case RuleDataType.URI:
                case RuleDataType.TagGroup:
                case RuleDataType.TagSelect:
                    doc.SetCellValue(rowNumber, columnNumber, (string)cell);
                    break;
                case RuleDataType.Integer:
                    doc.SetCellValue(rowNumber, columnNumber, Convert.ToInt64(cell));
                    break;
                case RuleDataType.Decimal:
                    doc.SetCellValue(rowNumber, columnNumber, (decimal)cell);
                    break;
                case RuleDataType.Tolerance:
                case RuleDataType.AnyDate:
                    doc.SetCellValue(rowNumber, columnNumber, (DateTime)cell);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SetColumnStyle(KeyValuePair<string, RuleDataType> header, SLDocument doc, int headerCol)
        {
            // An unlisted type throws here while the header row is being written, before any data
            // is set.
            switch (header.Value)
            {
                case RuleDataType.Integer:
                    doc.SetColumnStyle(headerCol, _integerStyle);
                    break;
                case RuleDataType.Decimal:
                    doc.SetColumnStyle(headerCol, _decimalStyle);
                    break;
                case RuleDataType.Tolerance:
                case RuleDataType.AnyDate:
                    doc.SetColumnStyle(headerCol, _dateStyle);
                    break;

                case RuleDataType.String:
                case RuleDataType.ENUM:
                case RuleDataType.URI:
                case RuleDataType.TagGroup:
                case RuleDataType.TagSelect:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The '/' and ':' in the pattern are replaced by the current culture's date and time
        /// separators.
        /// </summary>
        protected static string Format(DateTime value)
        {
            return value.ToString("yyyy/MM/dd HH:mm:ss");
        }
    }
}
