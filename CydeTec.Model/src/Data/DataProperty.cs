/*
 * Wraps one reflected property of T so callers can read its value from an instance, get the
 * comparer used for sorting and get the matcher used for filtering. String properties sort with
 * CaseInsensitiveStringComparer. Other types get a null comparer, which LINQ ordering replaces
 * with the default comparer. Filtering compares the text forms of values: numeric properties match
 * when the parsed doubles are equal, and all others match on a case-insensitive substring.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CydeTec.Core;
using CydeTec.Core.StringUtils;

namespace CydeTec.Model.Data
{
    public class DataProperty<T> where T : class
    {
        public PropertyInfo Property { get; private set; }

        public DataProperty(PropertyInfo property)
        {
            Guard.ArgumentNull(property, "property");
            Property = property;
        }

        public object GetValue(T instance)
        {
            return Property.GetValue(instance, null);
        }

        public IComparer<object> GetComparer()
        {
            return Property.PropertyType != typeof(string) ? null : new CaseInsensitiveStringComparer();
        }

        public Func<string, string, bool> GetMatcher()
        {
            return IsNumeric ? new Func<string, string, bool>(IsNumericMatch) : IsStringMatch;
        }

        private bool IsNumeric
        {
            get
            {
                // Counts every primitive type except char, IntPtr and UIntPtr as numeric, and also
                // counts decimal, which is not primitive.
                return (Property.PropertyType.IsPrimitive && Property.PropertyType != typeof(char) && Property.PropertyType != typeof(IntPtr) && Property.PropertyType != typeof(UIntPtr)) || Property.PropertyType == typeof(decimal);
            }
        }

        private static bool IsStringMatch(string propertyValue, string filterValue)
        {
            // An empty filter matches every value, because IndexOf returns 0 for an empty string.
            // For example, "Annual Report" matches "REPORT".
            return propertyValue.IndexOf(filterValue, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsNumericMatch(string propertyValueStr, string filterValueStr)
        {
            double propertyValue, filterValue;
            // Both texts go through double.TryParse with the current culture. So property 5 and
            // filter "5.0" match, but a filter or property text that does not parse, including
            // empty text, never matches.
            return double.TryParse(propertyValueStr, out propertyValue) && double.TryParse(filterValueStr, out filterValue) && propertyValue.Equals(filterValue);
        }
    }
}
