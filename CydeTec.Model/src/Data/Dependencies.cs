/*
 * Carries the ids of fields, areas of interest and locations tied to an item, plus an optional
 * saved view id and an optional saved view configuration id.
 */
using System.Collections.Generic;

namespace CydeTec.Model.Data
{
    public class Dependencies
    {
        public IEnumerable<int> AssociatedFields { get; set; }
        public IEnumerable<int> AssociatedAois { get; set; }
        public IEnumerable<int> AssociatedLocations { get; set; }
        public int? AssociatedSavedView { get; set; }
        public int? AssociatedSavedViewConfiguration { get; set; }
    }
}
