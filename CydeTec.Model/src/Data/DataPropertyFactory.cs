/*
 * Resolves a sort or filter name to a DataProperty of T. It first tries JqGridColumnNameAttribute
 * column names, then property names, and both comparisons ignore case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CydeTec.Model.Data
{
    public class DataPropertyFactory<T> where T : class
    {
        private IEnumerable<PropertyInfo> _properties;

        public DataProperty<T> GetSortableProperty(string propertyName)
        {
            // Reads the public properties of T by reflection once per factory instance and reuses
            // them on later calls.
            if (_properties == null)
            {
                _properties = typeof(T).GetProperties();
            }

            PropertyInfo result = _properties.FirstOrDefault(p => ((JqGridColumnNameAttribute[])p.GetCustomAttributes(typeof(JqGridColumnNameAttribute), false)).Any(a => a.ColumnName.Equals(propertyName, System.StringComparison.InvariantCultureIgnoreCase)));
            // When no attribute matches and no property has the name either, First throws
            // InvalidOperationException, so an unknown name ends here.
            return result == null ? new DataProperty<T>(_properties.First(p => p.Name.Equals(propertyName, System.StringComparison.InvariantCultureIgnoreCase))) : new DataProperty<T>(result);
        }
    }
}
