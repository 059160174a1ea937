/*
 * Names and summarises update-metadata actions by their mapping set.
 */
using CydeTec.Core.Utilities;
using System.Linq;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class UpdateMetadataActionConfiguration : ReportActionConfiguration
    {
        public override string GenerateName()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ActionType.GetDescription());
            // The dash follows the description with no space, and a missing name leaves nothing
            // after the label.
            sb.AppendFormat("- Mapping Set: {0}", MappingSetName);
            return sb.ToString();
        }

        public override string GetOptionsSummary()
        {
            // A null or empty MappingSetName gives an empty summary rather than a bare "Mapping
            // Set: ".
            if (string.IsNullOrEmpty(MappingSetName)) { return string.Empty; }

            return string.Format("Mapping Set: {0}", MappingSetName);
        }
    }
}
