/*
 * Builds a sort column and direction from two request strings. When both strings are null or
 * empty, both stay unset.
 */
using System;

namespace CydeTec.Model.Data
{
    public class SortOrder
    {
        public SortOrder(string sortColumn, string sortDirection)
        {
            if (String.IsNullOrEmpty(sortColumn) && String.IsNullOrEmpty(sortDirection))
            {
                return;
            }

            Column = sortColumn;
            SortDirection direction;
            // Parsing ignores case, so "desc" and "DESC" both give SortDirection.Desc. Text that
            // does not parse leaves Direction at the enum's default value.
            if (Enum.TryParse(sortDirection, true, out direction))
            {
                Direction = direction;
            }
        }

        public string Column { get; set; }
        public SortDirection Direction { get; set; }

        public string DirectionString
        {
            // For example, Desc gives "DESC".
            get { return Direction.ToString().ToUpperInvariant(); }
        }
    }
}
