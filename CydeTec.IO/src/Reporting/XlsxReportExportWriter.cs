/*
 * Writes analysed files to an Excel workbook with columns chosen by an ActionColumnFilter.
 * SetHeaders adds a Full Path column and then each filter column name with its data type. GetCells
 * builds the matching cells for each file: the formatted path, one cell for each basic metadata
 * property, then each calculated field with its optional match counts. Values are kept as numbers,
 * dates and strings rather than text. Missing values become null cells, so every row keeps the
 * same width.
 */
namespace CydeTec.IO.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CydeTec.Core.StringUtils;
    using CydeTec.Model;
    using CydeTec.Model.Actions;
    using CydeTec.Model.Analysis;
    using CydeTec.Model.IO;
    using CydeTec.Model.MetaData;
    using CydeTec.Model.Topology;

    public class XlsxReportExportWriter : BaseXlsxWriter, IReportExportWriter
    {
        public void WriteOutput(ActionColumnFilter columnFilter, IEnumerable<AnalysedFile> data, Func<string, Uri, string> pathFormatter, System.IO.Stream outputStream)
        {
            // SetHeaders only adds to the inherited Headers and never clears them, so the headers
            // are set before the lazy Select builds any row.
            this.SetHeaders(columnFilter);

            WriteOutput(
                data.Select(d => this.GetCells(d, columnFilter, pathFormatter)), 
                outputStream);
        }

        private IEnumerable<object> GetCells(AnalysedFile dataRecord, ActionColumnFilter columnFilter, Func<string, Uri, string> pathFormatter)
        {
            var cells = new List<object>
                            {
                                pathFormatter(dataRecord.Connector, dataRecord.Path)
                            };

            // Every case, including the default, adds exactly one cell, so the row gets one cell
            // for each basic column in the filter.
            foreach (var mapping in columnFilter.BasicMetadata)
            {
                switch (mapping)
                {
                    case BasicMetadataProperties.FolderPath:
                        cells.Add(pathFormatter(dataRecord.Connector, dataRecord.Parent.Path));
                        break;
                    case BasicMetadataProperties.FileName:
                        cells.Add(dataRecord.Name);
                        break;
                    case BasicMetadataProperties.Extension:
                        cells.Add(dataRecord.Extension.Extension);
                        break;
                    case BasicMetadataProperties.Size:
                        cells.Add(dataRecord.Size);
                        break;
                    case BasicMetadataProperties.DuplicateId:
                        // An empty hash gives a null cell instead of the id.
                        if (dataRecord.Hash.Equals(HashValueBuilder.Empty))
                        {
                            cells.Add(null);
                        }
                        else
                        {
                            cells.Add(dataRecord.Hash.Id);
                        }

                        break;
                    case BasicMetadataProperties.ContentDuplicateId:
                        if (dataRecord.ContentHash.Equals(HashValueBuilder.Empty))
                        {
                            cells.Add(null);
                        }
                        else
                        {
                            cells.Add(dataRecord.ContentHash.Id);
                        }

                        break;
                    case BasicMetadataProperties.DuplicationStatus:
                        // The status is shown only when the whole-file Hash is set, and the enum
                        // name is passed through FormatCamelCase.
                        cells.Add(dataRecord.Hash.Equals(HashValueBuilder.Empty)
                                      ? null
                                      : StringFormatters.FormatCamelCase(dataRecord.DuplicationStatus.ToString()));
                        break;
                    case BasicMetadataProperties.FileFormat:
                        cells.Add(dataRecord.FileFormat);
                        break;
                    case BasicMetadataProperties.CreatedDate:
                        // Dates are added as values, not as formatted strings.
                        cells.Add(dataRecord.CreatedDate);
                        break;
                    case BasicMetadataProperties.LastModifiedDate:
                        cells.Add(dataRecord.LastModifiedDate);
                        break;
                    case BasicMetadataProperties.LastAccessedDate:
                        cells.Add(dataRecord.LastAccessedDate);
                        break;
                    case BasicMetadataProperties.FileOwner:
                        cells.Add(dataRecord.Owner);
                        break;
                    case BasicMetadataProperties.Themes:
                        // Themes and sentences each become one string cell, joined with a comma
                        // and a space or with three dots.
                        cells.Add(string.Join(", ", dataRecord.Themes.Select(t => t.Text)));
                        break;
                    case BasicMetadataProperties.SummarySentences:
                        cells.Add(string.Join(" ... ", dataRecord.Sentences.Select(s => s.SentenceText)));
                        break;
                    default:
                        cells.Add(null);
                        break;
                }
            }

            foreach (var field in columnFilter.CalculatedFields)
            {
                var calculatedValue = dataRecord.GetFieldValue(field);

                if (calculatedValue != null)
                {
                    cells.Add(calculatedValue.FieldValue);

                    if (columnFilter.IncludeDistinctMatchScores)
                    {
                        cells.Add(calculatedValue.DistinctMatchCount);
                    }

                    if (columnFilter.IncludeTotalMatchScores)
                    {
                        cells.Add(calculatedValue.TotalMatchCount);
                    }
                }
                else
                {
                    // A missing calculated value still yields one null for the value and one for
                    // each enabled score column. With both flags on that gives three nulls, the
                    // same width as a present value.
                    cells.Add(null);

                    if (columnFilter.IncludeDistinctMatchScores)
                    {
                        cells.Add(null);
                    }

                    if (columnFilter.IncludeTotalMatchScores)
                    {
                        cells.Add(null);
                    }
                }
            }

            return cells;
        }

        private void SetHeaders(ActionColumnFilter columnFilter)
        {
            // This fixed first column pairs with the path cell that GetCells always adds first.
            Headers.Add("Full Path", CydeTec.Model.MetaData.RuleDataType.String);

            foreach (var kvp in columnFilter.GetColumnNames())
            {
                // Each filter column keeps its declared data type, whereas the custom query export
                // registers every header as a string.
                Headers.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
