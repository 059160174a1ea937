/*
 * Writes analysed files as a UTF-8 CSV stream whose columns are chosen by an ActionColumnFilter.
 * The header row always starts with a Full Path column, followed by the filter's column names.
 * Each data row starts with the formatted full path, then has one field for each basic metadata
 * property, then one field for each calculated field with optional match-count fields. Paths go
 * through the caller's pathFormatter, which receives the connector and the URI. Rows are built
 * lazily, and each is encoded and flushed as soon as it is produced, so only one row's text is
 * held at a time.
 */
namespace CydeTec.IO.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CydeTec.Core.StringUtils;
    using CydeTec.Model;
    using CydeTec.Model.Actions;
    using CydeTec.Model.Analysis;
    using CydeTec.Model.IO;
    using CydeTec.Model.MetaData;
    using CydeTec.Model.Topology;

    public class CsvReportExportWriter : BaseCsvWriter, IReportExportWriter
    {
        /// <summary>
        /// Fixed first header. GetRecord writes the full path first so the data lines up with it.
        /// </summary>
        private const string FullPathFieldName = "Full Path";

        private string WriteHeadersRow(ActionColumnFilter columnFilter)
        {
            var buffer = new StringBuilder();

            buffer.Append(FullPathFieldName);

            foreach (var header in columnFilter.GetColumnNames())
            {
                buffer.Append(',');
                // Each filter column name goes through Escape, while the fixed first name is
                // written as it is.
                buffer.Append(Escape(header.Key));
            }

            return buffer.ToString();
        }

        public IEnumerable<string> WriteDataRows(IEnumerable<AnalysedFile> data, ActionColumnFilter columnFilter, Func<string, Uri, string> pathFormatter)
        {
            // Public and lazy: a record is turned into text only when the result is enumerated, so
            // the filter and the formatter must stay usable until then.
            return data.Select(d => GetRecord(d, columnFilter, pathFormatter));
        }

        public void WriteOutput(ActionColumnFilter columnFilter, IEnumerable<AnalysedFile> data, Func<string, Uri, string> pathFormatter, System.IO.Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);

            // The header string has no line break, so one is appended here. Records end with
            // AppendLine.
            var buffer = Encoding.UTF8.GetBytes(WriteHeadersRow(columnFilter) + Environment.NewLine);
            outputStream.Write(buffer, 0, buffer.Length);
            outputStream.Flush();

            foreach (var row in WriteDataRows(data, columnFilter, pathFormatter))
            {
                buffer = Encoding.UTF8.GetBytes(row);
                outputStream.Write(buffer, 0, buffer.Length);
                outputStream.Flush();
            }
        }

        private static string GetRecord(AnalysedFile dataRecord, ActionColumnFilter columnFilter, Func<string, Uri, string> pathFormatter)
        {
            var buffer = new StringBuilder();

            buffer.Append(
                Escape(
                    pathFormatter(dataRecord.Connector, dataRecord.Path)));

            // Each mapping writes a comma before its value. A property with no case below still
            // leaves an empty field, which keeps the field count in step with the header.
            foreach (var mapping in columnFilter.BasicMetadata)
            {
                buffer.Append(',');

                switch (mapping)
                {
                    case BasicMetadataProperties.FolderPath:
                        WriteFolderPath(buffer, dataRecord, pathFormatter);
                        break;
                    case BasicMetadataProperties.FileName:
                        WriteFileName(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.Extension:
                        WriteExtension(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.Size:
                        WriteSize(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.DuplicateId:
                        WriteDuplicateId(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.ContentDuplicateId:
                        WriteContentDuplicateId(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.DuplicationStatus:
                        WriteDuplicationStatus(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.FileFormat:
                        WriteFileFormat(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.CreatedDate:
                        WriteCreatedDate(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.LastModifiedDate:
                        WriteLastModifiedDate(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.LastAccessedDate:
                        WriteLastAccessedDate(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.FileOwner:
                        WriteFileOwner(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.Themes:
                        WriteThemes(buffer, dataRecord);
                        break;
                    case BasicMetadataProperties.SummarySentences:
                        WriteSentences(buffer, dataRecord);
                        break;
                }
            }

            // Calculated fields come after all basic properties. Each is followed by the distinct
            // and total match counts when the filter asks for them.
            foreach (var field in columnFilter.CalculatedFields)
            {
                var calculatedValue = dataRecord.GetFieldValue(field);
                buffer.Append(',');

                if (calculatedValue != null)
                {
                    buffer.Append(Escape(calculatedValue.FieldValue));

                    if (columnFilter.IncludeDistinctMatchScores)
                    {
                        buffer.Append(',');
                        buffer.Append(calculatedValue.DistinctMatchCount);
                    }

                    if (columnFilter.IncludeTotalMatchScores)
                    {
                        buffer.Append(',');
                        buffer.Append(calculatedValue.TotalMatchCount);
                    }
                }
                else
                {
                    // With no value, the enabled score columns still get their separators. With
                    // both flags on, the field writes three commas in all, giving three empty
                    // fields, the same count as when a value exists.
                    if (columnFilter.IncludeDistinctMatchScores)
                    {
                        buffer.Append(',');
                    }

                    if (columnFilter.IncludeTotalMatchScores)
                    {
                        buffer.Append(',');
                    }
                }
            }

            buffer.AppendLine();

            return buffer.ToString();
        }

        private static void WriteFolderPath(StringBuilder buffer, AnalysedFile dataRecord, Func<string, Uri, string> pathFormatter)
        {
            // The folder path is the parent's URI, formatted with the file's own connector.
            buffer.Append(
                Escape(
                    pathFormatter(dataRecord.Connector, dataRecord.Parent.Path)));
        }

        private static void WriteFileName(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Escape(dataRecord.Name));
        }

        private static void WriteExtension(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Escape(dataRecord.Extension.Extension));
        }

        private static void WriteSize(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(
                dataRecord.Size);
        }

        private static void WriteDuplicateId(StringBuilder buffer, AnalysedFile dataRecord)
        {
            // A hash equal to HashValueBuilder.Empty leaves the field empty instead of writing its
            // id.
            if (!dataRecord.Hash.Equals(HashValueBuilder.Empty))
            {
                buffer.Append(Escape(dataRecord.Hash.Id));
            }
        }

        private static void WriteContentDuplicateId(StringBuilder buffer, AnalysedFile dataRecord)
        {
            if (!dataRecord.ContentHash.Equals(HashValueBuilder.Empty))
            {
                // The content hash id is passed through Format rather than Escape.
                buffer.Append(Format(dataRecord.ContentHash.Id));
            }
        }

        private static void WriteDuplicationStatus(StringBuilder buffer, AnalysedFile dataRecord)
        {
            // The status is written only when the whole-file Hash is set, not ContentHash. The
            // enum name goes through FormatCamelCase and is then escaped.
            if (!dataRecord.Hash.Equals(HashValueBuilder.Empty))
            {
                buffer.Append(Escape(StringFormatters.FormatCamelCase(dataRecord.DuplicationStatus.ToString())));
            }
        }

        private static void WriteFileFormat(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Escape(dataRecord.FileFormat));
        }

        private static void WriteCreatedDate(StringBuilder buffer, AnalysedFile dataRecord)
        {
            // Dates are formatted as stored, with no local-time conversion.
            buffer.Append(Format(dataRecord.CreatedDate));
        }

        private static void WriteLastModifiedDate(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Format(dataRecord.LastModifiedDate));
        }

        private static void WriteLastAccessedDate(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Format(dataRecord.LastAccessedDate));
        }

        private static void WriteFileOwner(StringBuilder buffer, AnalysedFile dataRecord)
        {
            buffer.Append(Escape(dataRecord.Owner));
        }

        private static void WriteThemes(StringBuilder buffer, AnalysedFile dataRecord)
        {
            // All themes share one field: their texts are joined with a comma and a space, and the
            // whole string is escaped once.
            buffer.Append(Escape(string.Join(", ", dataRecord.Themes.Select(t => t.Text))));
        }

        private static void WriteSentences(StringBuilder buffer, AnalysedFile dataRecord)
        {
            // Sentences are joined with a space, an ellipsis character and a space into one
            // escaped field.
            buffer.Append(Escape(string.Join(" … ", dataRecord.Sentences.Select(ss => ss.SentenceText))));
        }
    }
}
