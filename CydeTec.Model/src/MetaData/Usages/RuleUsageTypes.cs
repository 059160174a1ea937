/*
 * Holds report data about where rules and fields are referenced. FieldReferenceReport derives its
 * flags by scanning the Use text of each field usage.
 */
using CydeTec.Core;
using CydeTec.Model.MetaData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.MetaData.Usages
{
    public class RuleUsageData
    {
        public string Name { get; set; }
        public string References { get; set; }
        public string ReferenceType { get; set; }
        public string Use { get; set; }
    }

    public class RuleReferenceReport
    {
        public IEnumerable<RuleUsageData> Usages { get; set; }
        public int TotalItemsChecked { get; set; }
    }

    public class FieldReferenceReport
    {
        public IEnumerable<FieldUsageData> FieldUsages { get; set; }

        /// <summary>
        /// Fixed fields need an exact ordinal match, while the other flags test a culture-sensitive
        /// prefix. Each getter enumerates FieldUsages again, so FieldUsages must be non-null and
        /// every Use must be non-null.
        /// </summary>
        public bool SelectionContainsFixedFields
        {
            get { return FieldUsages.Any(f => f.Use.Equals("Fixed Field")); }
        }

        public bool SelectionContainsActiveWorkPackageFields
        {
            get { return FieldUsages.Any(f => f.Use.StartsWith("Work Package")); }
        }

        public bool SelectionContainsFieldsUsedInMappingSet
        {
            get { return FieldUsages.Any(f => f.Use.StartsWith("Mapping Set")); }
        }

        public bool SelectionContainsFieldsUsedInSavedView
        {
            get { return FieldUsages.Any(f => f.Use.StartsWith("Saved View")); }
        }   
    }
}
