/*
 * Reports how a saved view compares with existing ones: whether it is a variation, whether it is
 * an exact match, and the id of the existing view concerned, serialized under camelCase names.
 */
using System.Runtime.Serialization;

namespace CydeTec.Model.Reporting.SavedViews
{
    [DataContract]
    public class SavedViewValidationResult
    {
        public SavedViewValidationResult(bool isVariation = false, bool isExactMatch = false, int existingViewId = -1)
        {
            IsVariation = isVariation;
            IsExactMatch = isExactMatch;
            // By default the id is -1, meaning no existing view.
            ExistingViewId = existingViewId;
        }

        [DataMember(Name = "isVariation")]
        public bool IsVariation { get; set; }

        [DataMember(Name = "isExactMatch")]
        public bool IsExactMatch { get; set; }

        [DataMember(Name = "existingViewId")]
        public int ExistingViewId { get; set; }

    }
}
