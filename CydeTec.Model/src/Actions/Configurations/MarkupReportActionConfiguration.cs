/*
 * Describes a markup action as the list of metadata fields it sets, each with the value it
 * receives.
 */
using CydeTec.Core.Utilities;
using System.Text;

namespace CydeTec.Model.Actions.Configurations
{
    public class MarkupReportActionConfiguration : ReportActionConfiguration
    {
        public override string GenerateName()
        {
            var builder = new StringBuilder();
            builder.Append(ActionType.GetDescription());

            // The name reuses the summary, for example "<description> - Set 'Owner' to 'Finance'".
            builder.AppendFormat(" - {0}", GetOptionsSummary());

            return builder.ToString();
        }

        public override string GetOptionsSummary()
        {
            var builder = new StringBuilder();

            // MarkupValues must not be null. An empty list yields just "Set ".
            foreach (var value in MarkupValues)
            {
                if (builder.Length > 0)
                    builder.Append(", ");

                builder.AppendFormat("'{0}' to '{1}'", value.Field.Name, value.FieldValue);
            }

            return string.Format("Set {0}", builder);
        }
    }
}
