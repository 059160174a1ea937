/*
 * Property for Exif file rules identified by its numeric Exif id as a string, so an id of 271
 * yields "271".
 */
namespace CydeTec.Model.MetaData
{
    public class ExifExtractionRuleProperty : BasicExtractionRuleProperty
    {
        public ExifExtractionRuleProperty(int id) : base(id) { }
        public int ExifPropertyId { get; set; }

        public override string GetUniqueIdentifier()
        {
            return ExifPropertyId.ToString();
        }
    }
}
