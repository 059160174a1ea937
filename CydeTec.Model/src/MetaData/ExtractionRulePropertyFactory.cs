/*
 * Builds extraction rule property groups and individual properties. BuildType creates a group and
 * sets its extractor class and custom-property flag. BuildProperty uses CreateInstance to choose a
 * concrete property subclass from the group type, then sets the display and unique names on
 * whatever it returns. The Windows and Exif types need extra ids and throw ArgumentException when
 * those are absent. The email and exchange types get their own subclasses, and every other type
 * falls back to the base property.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.MetaData
{
    public class ExtractionRulePropertyFactory : IExtractionRulePropertyFactory
    {
        public ExtractionRulePropertyGroup BuildType(int id, string name, string extractorClass, bool hasCustomPropertySupport)
        {
            return new ExtractionRulePropertyGroup(id, name)
            {
                ExtractorClass = extractorClass,
                HasCustomPropertySupport = hasCustomPropertySupport
            };
        }

        public IExtractionRuleProperty BuildProperty(int id, ExtractionRulePropertyGroupType propertyType, string displayName, string uniqueName, string windowsPropertySetGuid = null, int? windowsPropertyId = null, int? exifLibPropertyId = null)
        {
            
            // Names are set after construction, so every subclass gets them the same way and
            // CreateInstance does not have to pass them through.
            var result = CreateInstance(id, propertyType, windowsPropertySetGuid, windowsPropertyId, exifLibPropertyId);
            result.DisplayName = displayName;
            result.UniqueName = uniqueName;
           
            return result;
        }

        private IExtractionRuleProperty CreateInstance(int id, ExtractionRulePropertyGroupType propertyType, string windowsPropertySetGuid, int? windowsPropertyId = null, int? exifLibPropertyId = null)
        {
            // A Windows property needs both the property set GUID and the numeric id. An empty
            // GUID string fails in the same way as null.
            if (propertyType == ExtractionRulePropertyGroupType.WindowsFileProperty)
            {
                if (string.IsNullOrEmpty(windowsPropertySetGuid))
                {
                    throw new ArgumentException("Windows properties must have a PropertySetGuid defined");
                }
                if (!windowsPropertyId.HasValue)
                {
                    throw new ArgumentException("Windows properties must have a Property Id defined");
                }

                return new WindowsExtractionRuleProperty(id)
                {
                    PropertySetGuid = windowsPropertySetGuid,
                    PropertyId = windowsPropertyId.Value
                };
            }

            // For Exif only the Exif id matters. Any Windows arguments passed along with it are
            // ignored.
            if (propertyType == ExtractionRulePropertyGroupType.ExifFileProperty)
            {
                if (!exifLibPropertyId.HasValue)
                {
                    throw new ArgumentException("Exif properties must have a Property Id specified");
                }
                // After the presence check, the Exif id also goes through the negative-value guard
                // before it is stored.
                Guard.ArgumentNegative(exifLibPropertyId.Value, "exifLibPropertyId");
                return new ExifExtractionRuleProperty(id)
                {
                    ExifPropertyId = exifLibPropertyId.Value
                };
            }

            if (propertyType == ExtractionRulePropertyGroupType.EmailFileProperty)
            {
                return new EmailFileExtractionRuleProperty(id);
            }

            if (propertyType == ExtractionRulePropertyGroupType.ExchangeProperty)
            {
                return new ExchangeExtractionRuleProperty(id);
            }

            // Any other group type, including a value with no branch above, gets a plain base
            // property, and all optional id arguments are ignored.
            return new BasicExtractionRuleProperty(id);
            
        }
    }
}
