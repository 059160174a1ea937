/*
 * Computes a hash identifier for report action configurations by building a text signature of
 * their settings and passing it to the base class. The signature always holds the action type and
 * the saved view configuration id. Each optional setting is added only when it is set to a
 * non-default value, so configurations that differ only in unset versus default values hash alike.
 * Markup values and selections are flattened into comma-separated key=value lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.Configurations;

namespace CydeTec.Model.Actions.Configurations
{
    public class ReportActionConfigurationHasher : HasherBase, IActionConfigurationHasher
    {
        /// <summary>
        /// The five report action types this hasher declares through SupportedTypes.
        /// </summary>
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.Delete,
            ActionType.Markup,
            ActionType.Migrate,
            ActionType.Move,
            ActionType.UpdateMetadata,
        };

        public IEnumerable<ActionType> SupportedTypes { get { return _supportedActionTypes; } }

        public HashIdentifier CalculateHash(ActionConfiguration configuration)
        {
            ReportActionConfiguration realConfiguration = configuration as ReportActionConfiguration;
            // A null configuration or one that is not a report configuration fails this test and
            // throws ArgumentException.
            if (!(configuration is ReportActionConfiguration))
            {
                throw new ArgumentException("Given configuration must be an instance of ReportActionConfiguration", "configuration");
            }

            return CreateHashIdentifier(CreateSignature(realConfiguration));
        }

        private static string CreateSignature(ReportActionConfiguration configuration)
        {
            StringBuilder signature = new StringBuilder();

            signature.AppendFormat(SeparatorTemplateWithName, "ActionType", configuration.ActionType.ToString());
            // SavedViewConfiguration is dereferenced unconditionally, so it must be set.
            signature.AppendFormat(SeparatorTemplateWithName, "SavedViewConfiguration", configuration.SavedViewConfiguration.Id);

            // A target location with ResourceId 0 or below is left out, the same as having no
            // target.
            if (configuration.TargetLocation != null && configuration.TargetLocation.ResourceId > 0)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "TargetLocation", configuration.TargetLocation.ResourceId);
            }

            // Set ids of zero or below are treated like null; for example, MappingSetId 0 and null
            // produce the same signature.
            if (configuration.MappingSetId != null && configuration.MappingSetId > 0)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MappingSetId", configuration.MappingSetId.Value);
            }

            if (configuration.TransformationSetId != null && configuration.TransformationSetId > 0)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "TransformationSetId", configuration.TransformationSetId.Value);
            }

            // Enum settings appear only when they differ from their no-op value, and are written
            // by name.
            if (configuration.OriginalFileAction != OriginalFileAction.NoAction)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "OriginalFileAction", configuration.OriginalFileAction.ToString());
            }

            // These flags are included whenever they are not null, so an explicit false still
            // changes the signature.
            if (configuration.MoveWithFullHierarchy != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MoveWithFullHierarchy", configuration.MoveWithFullHierarchy);
            }

            if (configuration.MoveWithRelativeHierarchy != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MoveWithRelativeHierarchy", configuration.MoveWithRelativeHierarchy);
            }

            if (configuration.KeepParentContainer != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "KeepParentContainer", configuration.KeepParentContainer);
            }

            // A depth of zero or below is omitted, like an unset depth.
            if (configuration.MaxContainerDepth != null && configuration.MaxContainerDepth > 0)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MaxContainerDepth", configuration.MaxContainerDepth.Value);
            }

            if (configuration.FieldId != null && configuration.FieldId > 0)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "FieldId", configuration.FieldId.Value);
            }

            if (configuration.MigrateUnclassifiedFiles != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MigrateUnclassifiedFiles", configuration.MigrateUnclassifiedFiles);
            }

            // CleanupEmptyContainers of None, which the delete factory stores when shortcuts are
            // kept, adds nothing.
            if (configuration.CleanupEmptyContainers != CleanUpContainerAction.None)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "CleanupEmptyContainers", configuration.CleanupEmptyContainers.ToString());
            }

            if (configuration.CopyPermissions != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "CopyPermissions", configuration.CopyPermissions);
            }

            if (configuration.ExistingContainerPermissionAction != ExistingContainerPermissionAction.None)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "ExistingContainerPermissionAction", configuration.ExistingContainerPermissionAction.ToString());
            }

            if (configuration.CreateShortcuts != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "CreateShortcuts", configuration.CreateShortcuts);
            }

            // QuarantineFiles of None adds nothing, so plain deletes and quarantining deletes hash
            // differently.
            if (configuration.QuarantineFiles != QuarantineFiles.None)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "QuarantineFiles", configuration.QuarantineFiles.ToString());
            }

            // Each markup item contributes fieldId=value; for example, fields 3 and 7 with values
            // A and B give "3=A,7=B" under MarkupValues.
            if (configuration.MarkupValues != null && configuration.MarkupValues.Any())
            {
                StringBuilder values = new StringBuilder();

                foreach (var item in configuration.MarkupValues)
                {
                    // The comma goes before every item but the first, so no trailing separator is
                    // left.
                    if (values.Length > 0)
                    {
                        values.Append(",");
                    }

                    values.AppendFormat("{0}={1}", item.Field.Id, item.FieldValue);
                }

                signature.AppendFormat(SeparatorTemplateWithName, "MarkupValues", values);
            }

            // Selections are written in the dictionary's enumeration order; for example, {4:x,
            // 5:y} becomes "4=x,5=y".
            if (configuration.Selections != null && configuration.Selections.Any())
            {
                StringBuilder selections = new StringBuilder();

                foreach (var item in configuration.Selections)
                {
                    if (selections.Length > 0)
                    {
                        selections.Append(",");
                    }

                    selections.AppendFormat("{0}={1}", item.Key, item.Value);
                }

                signature.AppendFormat(SeparatorTemplateWithName, "Selections", selections);
            }

            return signature.ToString();
        }
    }
}
