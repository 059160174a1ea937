/*
 * Describes extraction rule properties and how they are obtained. A property carries an id, a
 * group, a unique name and a display name. A resolver finds groups and properties by id, or by
 * class and unique name. A factory builds groups and properties; the Windows property-set, Windows
 * property id and Exif ids are optional and default to null.
 */
using CydeTec.Core;

namespace CydeTec.Model.MetaData
{
    public interface IExtractionRuleProperty
    {
        int Id { get; set; }
        ExtractionRulePropertyGroup PropertyGroup { get; set; }
        string UniqueName { get; set; }
        string DisplayName { get; set; }
        string GetUniqueIdentifier();
    }

    public interface IExtractionRulePropertyResolver
    {
        ExtractionRulePropertyGroup GetGroupById(int id);
        IExtractionRuleProperty GetById(int id);
        IExtractionRuleProperty GetByClassAndUniqueName(string propertyClass, string uniqueName);
    }

    public interface IExtractionRulePropertyFactory
    {
        ExtractionRulePropertyGroup BuildType(int id, string name, string extractorClass, bool hasCustomPropertySupport);
        IExtractionRuleProperty BuildProperty(int id, ExtractionRulePropertyGroupType propertyType, string displayName, string uniqueName, string windowsPropertySetGuid = null, int? windowsPropertyId = null, int? exifLibPropertyId = null);
    }
}
