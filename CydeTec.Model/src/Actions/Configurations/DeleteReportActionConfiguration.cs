/*
 * Builds the display name and the options summary of a delete report action from the inherited
 * report settings. Quarantining, shortcuts, folder cleanup, the mapping set and the transformation
 * set each add one phrase when they are set.
 */
using CydeTec.Core.Utilities;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class DeleteReportActionConfiguration : ReportActionConfiguration
    {
        public override string GenerateName()
        {
            var builder = new StringBuilder();
            // The name starts with the action type's description unless quarantining is on. For
            // example, quarantine with cleanup and mapping set M gives "Quarantine - Cleanup empty
            // folders, Mapping Set: M".
            builder.Append(QuarantineFiles == QuarantineFiles.None
                    ? ActionType.GetDescription()
                    : "Quarantine");

            // A null CreateShortcuts counts as false. When it is true, the cleanup setting is not
            // mentioned at all, both here and in the summary.
            if (CreateShortcuts.HasValue
                && CreateShortcuts.Value)
            {
                builder.Append(" - Leave shortcuts");
            }
            else
            {
                if (CleanupEmptyContainers != CleanUpContainerAction.None)
                    builder.Append(" - Cleanup empty folders");
            }

            if (!string.IsNullOrEmpty(MappingSetName))
                builder.AppendFormat(", Mapping Set: {0}", MappingSetName);

            if (!string.IsNullOrEmpty(TransformationSetName))
                builder.AppendFormat(", Transformation Set: {0}", TransformationSetName);

            return builder.ToString();
        }

        public override string GetOptionsSummary()
        {
            var builder = new StringBuilder();

            var quarantineString = string.Empty;
            if (QuarantineFiles != QuarantineFiles.None)
            {
                // File URIs are shown as a local path and other schemes as the absolute URI.
                // TargetLocation must be set whenever QuarantineFiles is not None.
                var locationPath = TargetLocation.Path.LocalPath + " ";
                if (TargetLocation.Path.Scheme != "file")
                {
                    locationPath = TargetLocation.Path.AbsoluteUri + " ";
                }
                quarantineString = "Files quarantined to location: " + locationPath;
            }
            builder.Append(quarantineString);

            if (!string.IsNullOrEmpty(MappingSetName))
            {
                builder.AppendFormat("Using Mapping Set: {0}. ", MappingSetName);
            }

            if (!string.IsNullOrEmpty(TransformationSetName))
            {
                builder.AppendFormat("Using Transformation Set: {0}. ", TransformationSetName);
            }

            if (CreateShortcuts.HasValue
                && CreateShortcuts.Value)
            {
                builder.Append("Leave shortcuts to removed files. ");
            }
            else
            {
                // While shortcuts are off, exactly one of the two folder sentences ends the
                // summary, whatever else was written before it.
                builder.Append(CleanupEmptyContainers != CleanUpContainerAction.None
                                   ? "Cleanup empty folders after contents deleted by action."
                                   : "Leave empty folders after contents deleted by action.");
            }

            return builder.ToString();
        }
    }
}
