/*
 * One extraction rule's settings: its name and description, the class and argument string that
 * implement it, the data type and subtype it produces, how matches are masked, and an assembly and
 * class name pair for national identifiers.
 */
using CydeTec.Core.StringUtils;
using CydeTec.Model.MetaData;
using System;

namespace CydeTec.Model.Data.DbModel
{
    public class DbExtractionRule
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ClassName { get; set; }

        public RuleDataType DataType { get; set; }
        
        public string DataSubType { get; set; }

        public string Args { get; set; }

        public DateTime LastChanged { get; set; }
        
        /// <summary>
        /// MaskingPart and MaskingPercentage together describe masking of matched values.
        /// </summary>
        public MaskingPart MaskingPart { get; set; }

        public decimal MaskingPercentage { get; set; }

        public string NationalIdentifierAssemblyName { get; set; }

        public string NationalIdentifierClassName { get; set; }
    }
}
