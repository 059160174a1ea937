/*
 * String keys that name action configuration properties for shared lookup.
 */
namespace CydeTec.Model.Actions
{
    public class ActionConfigurationPropertyIndex
    {
        public const string MarkupValues = "MarkupValues";
        public const string OriginalFileAction = "OriginalFileAction";
    }
}
