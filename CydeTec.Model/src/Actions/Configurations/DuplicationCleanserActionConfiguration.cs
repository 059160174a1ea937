/*
 * Holds the settings for handling the duplicates listed in a duplication report, either deleting
 * or ignoring them with optional archiving and shortcuts. It turns those settings into a display
 * name and an options summary.
 */
using CydeTec.Core.Utilities;
using CydeTec.Model.Topology;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class DuplicationCleanserActionConfiguration : ActionConfiguration
    {
        /// <summary>
        /// Separator placed between the two sentences of the options summary.
        /// </summary>
        public const string Space = " ";

        public int DuplicationReportId { get; set; }

        public string DuplicationReportName { get; set; }

        public bool? CreateShortcuts { get; set; }

        public QuarantineFiles QuarantineFiles { get; set; }

        /// <summary>
        /// True for any quarantine mode other than None.
        /// </summary>
        public bool QuarantineWithFullHierarchy
        {
            get { return QuarantineFiles != QuarantineFiles.None; }
        }

        public Location QuarantineLocation { get; set; }

        public override string GenerateName()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("{0} ({1})", ActionType.GetDescription(), DuplicationReportName);
            
            var quarantineFiles = QuarantineFiles != QuarantineFiles.None;

            // Ignoring duplicates never archives anything. So for IgnoreDuplicate, or when
            // quarantine is off, the name stops at "Description (Report)".
            if (ActionType == ActionType.IgnoreDuplicate || !quarantineFiles)
                return builder.ToString();

            builder.Append(" - Archive");
                
            if (CreateShortcuts.HasValue && CreateShortcuts.Value)
                builder.Append(" and leave shortcuts");

            return builder.ToString();
        }

        public override string GetOptionsSummary()
        {
            var builder = new StringBuilder();

            // Any action type other than IgnoreDuplicate is worded as "Delete".
            var duplicateCleanupActionName = ActionType == ActionType.IgnoreDuplicate ? "Ignore" : "Delete";
            var reportName = !string.IsNullOrEmpty(DuplicationReportName)
                                   ? DuplicationReportName
                                   : "duplication report";

            // The first sentence is written only when a report name is set. For example, report R
            // with DeleteDuplicate gives "Delete duplicates from R.".
            if (!string.IsNullOrEmpty(DuplicationReportName))
                builder.AppendFormat("{0} duplicates from {1}.", duplicateCleanupActionName, reportName);

            var quarantineCopyAllDuplicates = QuarantineFiles != QuarantineFiles.None &&
                                              ActionType == ActionType.DeleteDuplicate;

            if (quarantineCopyAllDuplicates)
            {
                // The space is added only after a first sentence, so the summary never starts with
                // a space.
                if (builder.Length > 0)
                    builder.Append(Space);

                builder.Append("Archive copy of all deleted files.");
            }

            return builder.ToString();
        }
    }
}
