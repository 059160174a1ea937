/*
 * Builds the display name and options summary of a migration action from the inherited report
 * settings, and reports the target path as the destination. Both methods pick the structure phrase
 * in the same order: a migration field first, then full hierarchy, then relative hierarchy,
 * otherwise no structure. After that they add the mapping and transformation sets, then what
 * happens to the original files.
 */
using System;
using System.Linq;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class MigrationReportActionConfiguration : ReportActionConfiguration
    {
        /// <summary>
        /// Replaces the base null result with the target path, so TargetLocation must be set.
        /// </summary>
        public override Uri GetDestinationLocation()
        {
            return TargetLocation.Path;
        }

        public override string GenerateName()
        {
            var builder = new StringBuilder();
            // Collects the optional tail of the name: permissions, mapping set and transformation
            // set, joined by ", ". It is appended after " - " only if something was written.
            var transformationBuilder = new StringBuilder();

            // When FieldName is set it decides the structure phrase, and the hierarchy flags and
            // permission copying are not mentioned.
            if (string.IsNullOrEmpty(FieldName))
            {
                var fullHierarchy = MoveWithFullHierarchy.HasValue && MoveWithFullHierarchy.Value;
                var relativeHierarchy = MoveWithRelativeHierarchy.HasValue && MoveWithRelativeHierarchy.Value;
                if (fullHierarchy || relativeHierarchy)
                {
                    // Full hierarchy wins when both hierarchy flags are true.
                    if (fullHierarchy)
                    {
                        builder.Append("Migrate with Full Hierarchy");
                    }
                    else
                    {
                        // A depth of zero or below means the whole relative hierarchy. A depth of
                        // 3 gives "Migrate with 3 Levels of Relative Hierarchy".
                        if (MaxContainerDepth <= 0)
                            builder.Append("Migrate with Complete Relative Hierarchy");
                        else
                            builder.AppendFormat("Migrate with {0} Levels of Relative Hierarchy",
                                                 MaxContainerDepth);
                    }

                    // Permission copying appears in the name only when a hierarchy is replicated.
                    if (CopyPermissions.HasValue && CopyPermissions.Value)
                        transformationBuilder.Append("Copy Permissions");
                }
                else
                    builder.Append("Migrate with no structure");
            }
            else
                builder.AppendFormat("Migrate using {0}", FieldName);

            if (!string.IsNullOrEmpty(MappingSetName))
            {
                if (transformationBuilder.Length > 0)
                    transformationBuilder.Append(", ");

                transformationBuilder.AppendFormat("Mapping Set: {0}", MappingSetName);
            }

            if (!string.IsNullOrEmpty(TransformationSetName))
            {
                if (transformationBuilder.Length > 0)
                    transformationBuilder.Append(", ");

                transformationBuilder.AppendFormat("Transformation Set: {0}", TransformationSetName);
            }

            // An OriginalFileAction outside these three cases adds nothing to the name.
            switch(OriginalFileAction)
            {
                case OriginalFileAction.Keep:
                    builder.Append(" - Keep originals");
                    break;
                case OriginalFileAction.Shortcut:
                    builder.Append(" - Leave shortcuts");
                    break;
                case OriginalFileAction.Remove:
                    // The cleanup setting is mentioned only when the originals are removed.
                    var keepOrCleanup = CleanupEmptyContainers != CleanUpContainerAction.None
                                            ? " and Cleanup empty folders"
                                            : string.Empty;
                    builder.AppendFormat(" - Remove originals{0}", keepOrCleanup);
                    break;
            }

            // Traced example: full hierarchy, copy permissions, mapping set M and originals kept
            // give "Migrate with Full Hierarchy - Keep originals - Copy Permissions, Mapping Set:
            // M".
            if (transformationBuilder.Length > 0)
                builder.AppendFormat(" - {0}", transformationBuilder);

            return builder.ToString();
        }

        public override string GetOptionsSummary()
        {
            var builder = new StringBuilder();

            if (!string.IsNullOrEmpty(FieldName))
            {
                // When MigrateUnclassifiedFiles is not true, the second placeholder is empty and
                // the text ends in a trailing space.
                builder.AppendFormat("Migrate using {0} {1}", FieldName,  MigrateUnclassifiedFiles == true ? "including unclassified files" : string.Empty);
            }
            else if ((MoveWithFullHierarchy == true) || (MoveWithRelativeHierarchy == true))
            {
                if (MoveWithFullHierarchy.HasValue && MoveWithFullHierarchy.Value)
                {
                    builder.Append("Replicate all source folders");
                }
                else if (MaxContainerDepth <= 0)
                {
                    builder.Append("Replicate relative source folders");
                }
                else
                {
                    builder.AppendFormat("Replicate relative source folders with up to {0} levels", MaxContainerDepth);
                    // The parent folder note is written only on the positive-depth path, and only
                    // when KeepParentContainer is true.
                    if (KeepParentContainer.HasValue)
                    {
                        if (KeepParentContainer.Value)
                        {
                            builder.AppendFormat(", include parent folder");
                        }
                    }
                }

                if ((CopyPermissions.HasValue) && (CopyPermissions.Value))
                {
                    // This default wording covers every ExistingContainerPermissionAction other
                    // than Abort and Merge.
                    var existingContainerAction = "use existing permissions";
                    switch (ExistingContainerPermissionAction)
                    {
                        case ExistingContainerPermissionAction.Abort:
                            existingContainerAction = "abort any files";
                            break;
                        case ExistingContainerPermissionAction.Merge:
                            existingContainerAction = "merge permissions";
                            break;
                    }
                    // Starts a new sentence. For example, Merge gives ". Copy permissions from
                    // source folder and merge permissions when folder already exists".
                    builder.AppendFormat(". Copy permissions from source folder and {0} when folder already exists", existingContainerAction);
                }
                else
                {
                    // Without permission copying, the summary continues the same sentence instead
                    // of starting a new one.
                    builder.Append(", do not copy permissions");
                }
            }
            else
            {
                builder.Append("Do not create folder structure during migration");
            }

            if (!string.IsNullOrEmpty(MappingSetName))
            {
                builder.AppendFormat(", with Mapping Set: {0}", MappingSetName);
            }

            if (!string.IsNullOrEmpty(TransformationSetName))
            {
                builder.AppendFormat(", with Transformation Set: {0}", TransformationSetName);
            }

            switch(OriginalFileAction)
            {
                case OriginalFileAction.Keep:
                    builder.Append(". Keep a copy of the original files.");
                    break;
                case OriginalFileAction.Shortcut:
                    builder.Append(". Leave a shortcut to the migrated files.");
                    break;
                case OriginalFileAction.Remove:
                    // For example, Remove with no cleanup ends the summary with ". Remove the
                    // original files (Leave empty folders after contents deleted by action).".
                    var cleanupString = CleanupEmptyContainers == CleanUpContainerAction.None ? "Leave" : "Remove";

                    builder.AppendFormat(". Remove the original files ({0} empty folders after contents deleted by action).", cleanupString);
                    break;
            }

            return builder.ToString();
        }
    }
}
