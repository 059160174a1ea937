/*
 * Builds text signatures of saved views and their configurations, then turns them into CRC32
 * hashes for saved-view cache lookups. A signature is a series of "+name:value" segments. The view
 * signature adds either the sorted area-of-interest location ids or the start location's resource
 * id. The file-list hash combines the configuration signature with location and selection data.
 * Any setting missing from GetConfigurationSignature does not change the hash, so report options
 * that affect output need a segment there.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core.Hashing;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Data.Reporting;

namespace CydeTec.Model.Reporting.SavedViews
{
    public static class SavedViewCacheHasher
    {
        private const string SeparatorTemplate = "+{0}";
        /// <summary>
        /// With name "Depth" and value 2 this template produces "+Depth:2".
        /// </summary>
        private const string SeparatorTemplateWithName = "+{0}:{1}";

        /// <summary>
        /// Get a hash(byte[]) that represents the unique signature of the <paramref name="actionData"/>. Intended for use in SavedViews cache lookups
        /// </summary>
        /// <param name="actionData">Action data from which to derive hash</param>
        /// <param name="reportSelectionFilters">Optional: selection ids to use instead of the action data's selections</param>
        public static byte[] GetReportFileListHash(IReportActionDataAdapter actionData, int[] reportSelectionFilters = null)
        {
            // For area-of-interest actions the location text is the sorted id list and the
            // location id is 0. Otherwise the location text is "0" and the location id is the
            // resource id.
            var locations = actionData.IsAoiAction() ? GetLocationsForAoi(actionData.GetAreaOfInterest()) : "0";
            var locationId = actionData.IsAoiAction() ? 0 : actionData.GetLocation().ResourceId;
            // Explicit filters replace the action's own selections, and their order is kept, so
            // [1,2] and [2,1] hash differently. An empty array gives an empty selection segment.
            var selectionList = reportSelectionFilters != null ? string.Join(",", reportSelectionFilters) : actionData.GetSelectionCsv();
            var configHash = GetConfigurationHash(actionData.GetSavedViewConfiguration());

            // The configuration signature text is embedded here, not its hash. For example:
            // "<config>+Aoi:0+Location:42+Selections:1,2".
            var hashObjectSignature = string.Format("{0}+Aoi:{1}+Location:{2}+Selections:{3}", configHash.Signature, locations,
                locationId, selectionList);
            return CreateHashFromObjectSignature(hashObjectSignature);
        }

        public static HashIdentifier GetViewHash(SavedView view)
        {
            var signature = GetViewSignature(view);
            return new HashIdentifier()
            {
                Signature = signature,
                Hash = CreateHashFromObjectSignature(signature)
            };
        }

        public static HashIdentifier GetConfigurationHash(SavedViewConfiguration configuration)
        {
            var signature = GetConfigurationSignature(configuration);
            return new HashIdentifier()
            {
                Signature = signature,
                Hash = CreateHashFromObjectSignature(signature)
            };
        }


        private static byte[] CreateHashFromObjectSignature(string hashSource)
        {
            var hasher = HasherFactory.Create(HashAlgorithms.CRC32);
            // The signature is hashed as its bytes in Encoding.Default.
            using (var reader = new MemoryStream(Encoding.Default.GetBytes(hashSource)))
            {
                return hasher.ComputeHash(reader);
            }
        }

        private static string GetViewSignature(SavedView view)
        {
            var signatureStringBuilder = new StringBuilder();
            if (view.Aoi != null)
            {
                var locations = GetLocationsForAoi(view.Aoi);
                signatureStringBuilder.AppendFormat(SeparatorTemplateWithName, "aoi", locations);
            }
            else
            {
                // A view without an area of interest is keyed by the resource id of its start
                // location instead.
                signatureStringBuilder.AppendFormat(SeparatorTemplateWithName, "rid", view.StartLocation.ResourceId);
            }

            var configSignature = GetConfigurationSignature(view.Configuration);
            signatureStringBuilder.AppendFormat(SeparatorTemplate, configSignature);
            
            return signatureStringBuilder.ToString();
        }

        private static string GetLocationsForAoi(AreaOfInterest aoi)
        {
            // Sorting makes the result independent of stored order, so ids 7, 3 and 5 give
            // "3|5|7".
            var ids = aoi.LocationIds.OrderBy(x => x);
            return String.Join("|", ids);
        }

        private static string GetConfigurationSignature(SavedViewConfiguration configuration)
        {
            var signature = new StringBuilder();
            signature.AppendFormat(SeparatorTemplateWithName, "ReportType", configuration.ReportType.Id);
            // Depth is part of the signature only for container reports.
            if (configuration.ReportType.DataType == ReportDataType.Containers)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "Depth", configuration.Depth);
            }

            signature.AppendFormat(SeparatorTemplateWithName, "IncludeNoValue", configuration.IncludeNoValueResults);

            // The metadata field id is added only for calculated-field reports.
            if (configuration.IsCalculatedFieldReport())
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MetadataField", configuration.MetadataField.Id);
            }
            if (configuration.MasterStrategy != null)
            {
                signature.AppendFormat(SeparatorTemplateWithName, "MasterStrategy", (int) configuration.MasterStrategy.Type);
                // For an area-of-interest master strategy, both the location id and its sorted
                // location ids are added, so editing that area's contents also changes the
                // signature.
                if (configuration.MasterStrategy.Type == MasterSelectionStrategyType.AreaOfInterest)
                {
                    signature.AppendFormat(SeparatorTemplateWithName, "MasterAoi", configuration.MasterStrategy.Location.Id);
                    signature.AppendFormat(SeparatorTemplateWithName, "MasterAoiLocations", GetLocationsForAoi(configuration.MasterStrategy.Location));
                }
            }
            signature.AppendFormat(SeparatorTemplateWithName, "DateType", configuration.DateType);
            // Dates are recorded at day precision, so two times on the same day give the same
            // segment.
            signature.AppendFormat(SeparatorTemplateWithName, "MinDate", configuration.MinDateValue.ToString("yyyy-MM-dd"));
            signature.AppendFormat(SeparatorTemplateWithName, "MaxDate", configuration.MaxDateValue.ToString("yyyy-MM-dd"));
            signature.AppendFormat(SeparatorTemplateWithName, "MetadataFilter", configuration.MetadataFilter);
            signature.AppendFormat(SeparatorTemplateWithName, "MinFileSize", configuration.MinFileSizeValue);
            signature.AppendFormat(SeparatorTemplateWithName, "MaxFileSize", configuration.MaxFileSizeValue);
            signature.AppendFormat(SeparatorTemplateWithName, "FileSizeMetric", configuration.FileSizeMetric);

            return signature.ToString();
        }
    }
}
