/*
 * Identifies one reviewer of a saved view, either a user or a group, with value equality: names
 * match ignoring case and the group flag must match exactly. The hash code lowercases the name so
 * that equal reviewers hash alike.
 */
namespace CydeTec.Model.Reporting.SavedViews
{
    using System;

    public class SavedViewReviewer
    {
        public string ReviewerName { get; set; }
        public bool IsGroup { get; set; }

        public bool Equals(SavedViewReviewer other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return IsGroup == other.IsGroup &&
                   string.Equals(ReviewerName, other.ReviewerName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type is required, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SavedViewReviewer) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((ReviewerName != null ? ReviewerName.ToLowerInvariant().GetHashCode() : 0)*397) ^ IsGroup.GetHashCode();
            }
        }
    }
}
