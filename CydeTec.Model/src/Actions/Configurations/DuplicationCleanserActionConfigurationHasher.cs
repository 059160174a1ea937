/*
 * Computes the hash identifier of duplicate cleanser configurations for the DeleteDuplicate and
 * IgnoreDuplicate types. It writes a signature that tags the action type, report id, report name
 * and quarantine mode with their names, then passes that signature to the base class's
 * CreateHashIdentifier.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class DuplicationCleanserActionConfigurationHasher : HasherBase, IActionConfigurationHasher
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
            {
                ActionType.DeleteDuplicate,
                ActionType.IgnoreDuplicate
            };

        public IEnumerable<ActionType> SupportedTypes
        {
            get { return _supportedActionTypes; }
        }

        public HashIdentifier CalculateHash(ActionConfiguration configuration)
        {
            var configDto = configuration as DuplicationCleanserActionConfiguration;

            // Null and every other configuration subtype throw ArgumentException here, before any
            // signature is built.
            if (!(configuration is DuplicationCleanserActionConfiguration))
                throw new ArgumentException("Given configuration must be an instance of DuplicationCleanserActionConfiguration", "configuration");

            return CreateHashIdentifier(CreateSignature(configDto));
        }

        private static string CreateSignature(DuplicationCleanserActionConfiguration configuration)
        {
            // Only these four values go into the signature. Two configurations that differ only in
            // Name, CreateShortcuts or QuarantineLocation get the same signature.
            var builder = new StringBuilder();

            builder.AppendFormat(SeparatorTemplateWithName, "ActionType", configuration.ActionType);
            builder.AppendFormat(SeparatorTemplateWithName, "DuplicationReportId", configuration.DuplicationReportId);
            builder.AppendFormat(SeparatorTemplateWithName, "DuplicationReportName", configuration.DuplicationReportName);
            builder.AppendFormat(SeparatorTemplateWithName, "QuarantineFiles", configuration.QuarantineFiles);

            return builder.ToString();
        }
    }
}
