/*
 * Defines the named column sets for the audit, error and report exports, each mapping a column
 * title to the data type its values are written as. Every property has an expression body, so each
 * read builds a fresh dictionary, and a caller may change its copy without affecting later reads.
 * Entry order is column order: the CSV writers join the keys into the header line, and the Excel
 * writer matches cells to headers by position.
 */
using System.Collections.Generic;
using CydeTec.Model.MetaData;

namespace CydeTec.IO
{
    public class ExportHeader
    {
        public static IDictionary<string, RuleDataType> ProcessErrorLog => new Dictionary<string, RuleDataType>
        {
            { "Full Path", RuleDataType.String},
            { "Error", RuleDataType.String},
            { "Date", RuleDataType.AnyDate},
        };

        public static IDictionary<string, RuleDataType> MetadataImport => new Dictionary<string, RuleDataType>
        {
            { "OriginalFile", RuleDataType.String},
            { "Metadata", RuleDataType.String},
            { "Username", RuleDataType.String},
            { "Timestamp", RuleDataType.AnyDate},
        };

        /// <summary>
        /// The percentage columns are typed Integer. Through BaseXlsxWriter, a fractional value
        /// such as 66.6 would be rounded by Convert.ToInt64 to 67.
        /// </summary>
        public static IDictionary<string, RuleDataType> ReportContainer => new Dictionary<string, RuleDataType>
        {
            { "Parent Path", RuleDataType.String},
            { "Folder Name", RuleDataType.String},
            { "Matched Files", RuleDataType.Integer},
            { "Total Files", RuleDataType.Integer},
            { "Matched Size", RuleDataType.Integer},
            { "Total Size", RuleDataType.Integer},
            { "Matched Files Percentage", RuleDataType.Integer},
            { "Matched Size Percentage", RuleDataType.Integer},
        };

        public static IDictionary<string, RuleDataType> ActionAuditLog => new Dictionary<string, RuleDataType>
        {
            { "Operation", RuleDataType.String},
            { "OriginalFile", RuleDataType.String},
            { "CreatedFile", RuleDataType.String},
            { "RetainedMasterFile", RuleDataType.String},
            { "OriginalAction", RuleDataType.String},
            { "ShortcutFile", RuleDataType.String},
            { "Metadata", RuleDataType.String},
            { "Username", RuleDataType.String},
            { "Timestamp", RuleDataType.AnyDate},
        };
        public static IDictionary<string, RuleDataType> CleanseContainerDataAuditLog => new Dictionary<string, RuleDataType>
        {
            { "Cleansed Path", RuleDataType.String},
            { "Username", RuleDataType.String},
            { "Timestamp", RuleDataType.AnyDate},
        };
    }
}
