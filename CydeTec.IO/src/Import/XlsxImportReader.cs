using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.Model.IO;
using SpreadsheetLight;

namespace CydeTec.IO.Import
{
    /// <summary>
    /// An import reader that extracts a tabular data set from an Excel 2007 xlsx file.
    /// </summary>
    internal class XlsxImportReader : BaseImportReader, IImportReader
    {
        private SLDocument _xlsxDocument;
        private FileStream _xlsxStream;
        private bool _disposed;

        /// <summary>
        /// An import reader that extracts a tabular dataset from an Excel 2007 xlsx file.
        /// </summary>
        /// <param name="importFile">A path to the file to be imported.</param>
        /// <param name="hasHeaders">Indicates whether the file contains a header row.</param>
        public XlsxImportReader(string importFile, bool hasHeaders)
        {
            // The stream is opened here and released only by Dispose; if SLDocument throws, the
            // stream stays open.
            _xlsxStream = new FileStream(importFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            _xlsxDocument = new SLDocument(_xlsxStream);

            if (hasHeaders)
            {
                BuildHeaderDictionary();
            }
        }

        /// <summary>
        /// Returns a collection of rows in the file. Rows are comprised of a string array of cell data.
        /// </summary>
        /// <returns>A collection of rows.</returns>
        public IEnumerable<string[]> GetRows()
        {
            var spreadsheetStats = _xlsxDocument.GetWorksheetStatistics();
            var rowCount = spreadsheetStats.NumberOfRows;
            // Worksheet rows are 1-based; row 1 is skipped when it holds the headers.
            var rowIndex = HeaderIndexDictionary == null ? 1 : 2;
            // With headers, only as many columns as headers are read, so any trailing data columns
            // are dropped.
            var lastColumnIndex = HeaderIndexDictionary != null ? HeaderIndexDictionary.Keys.Count : spreadsheetStats.EndColumnIndex;

            //column characteristics determine if this is an empty row
            if (lastColumnIndex < 0)
            {
                yield break;
            }

            for (; rowIndex <= rowCount; rowIndex++)
            {
                var values = new List<string>();
                for (var columnIndex = 1; columnIndex <= lastColumnIndex; columnIndex++)
                {
                    values.Add(GetCellValue(_xlsxDocument, rowIndex, columnIndex));
                }

                yield return values.ToArray();
            }
        }

        private void BuildHeaderDictionary()
        {
            // Header lookup ignores case. A later duplicate header overwrites the earlier one's
            // index, so the header count and the column count can then differ.
            HeaderIndexDictionary = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

            var endColumnIndex = _xlsxDocument.GetWorksheetStatistics().EndColumnIndex;
            if (endColumnIndex < 0)
            {
                return;
            }

            for (var headerIndex = 1; headerIndex <= endColumnIndex; headerIndex++)
            {
                var headerName = _xlsxDocument.GetCellValueAsString(1, headerIndex);
                if (string.IsNullOrEmpty(headerName))
                {
                    // The first blank header ends the header row, so any headers after a gap are
                    // ignored.
                    break; //we've reached the end of the headers
                }

                HeaderIndexDictionary[headerName] = headerIndex - 1;
            }
        }

        private string GetCellValue(SLDocument xlsxDocument, int rowIndex, int columnIndex)
        {
            // The format code decides how the cell is rendered; order matters, because a date-time
            // format also contains "h" and "m" and would otherwise hit the time branch.
            var formatCode = xlsxDocument.GetCellStyle(rowIndex, columnIndex).FormatCode.ToLowerInvariant();

            //DateTime formats are saved differently when reading the file with OpenXml
            if (IsDate(formatCode))
            {
                var dateTimeValue = xlsxDocument.GetCellValueAsDateTime(rowIndex, columnIndex);
                // A date format that also has hours and minutes gets both parts, for example
                // "2020/01/31 14:05:00"; otherwise only the date part is written.
                return IsTime(formatCode) ? dateTimeValue.ToString("yyyy/MM/dd HH:mm:ss") : dateTimeValue.ToString("yyyy/MM/dd");
            }

            if (IsTime(formatCode))
            {
                var dateTimeValue = xlsxDocument.GetCellValueAsDateTime(rowIndex, columnIndex);
                return dateTimeValue.ToString("HH:mm:ss");
            }

            //data formats will be read inconsistenty when attempting to read values as strings
            //show N instead of # since we might want to sort on the raw value.
            if (formatCode.Last() == '%')
            {
                //so "large" percentages don't scramble the output
                var numericValue = Math.Round(xlsxDocument.GetCellValueAsDecimal(rowIndex, columnIndex), 10);
                // Percent format: a stored value of 0.125 renders as "12.50 %" in the current
                // culture.
                return numericValue.ToString("P");
            }

            if (formatCode.Contains("#,##0.0"))
            {
                //exponential values will be misunderstood by openxml
                var numericValue = Math.Round(xlsxDocument.GetCellValueAsDecimal(rowIndex, columnIndex), 10);
                //could display 1,500,000... but looks sloppy if it attempts to round down
                return numericValue.ToString(formatCode.Contains("$") ? "C" : "N");
            }

            // A format starting with "0", such as "0.00", renders with "N", for example 1234.5 as
            // "1,234.50".
            if (formatCode.IndexOf("0") == 0)
            {
                return xlsxDocument.GetCellValueAsDecimal(rowIndex, columnIndex).ToString("N");
            }

            return xlsxDocument.GetCellValueAsString(rowIndex, columnIndex);
        }

        /// <summary>
        /// Disposes the instance and all child instances
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Dispose the managed here.
                    _xlsxDocument?.Dispose();
                    if (_xlsxStream != null)
                    {
                        _xlsxStream.Close();
                        _xlsxStream.Dispose();
                    }
                }
                // Cleared on both paths, so a second Dispose call does nothing.
                _xlsxDocument = null;
                _disposed = true;
            }
        }
    }
}
