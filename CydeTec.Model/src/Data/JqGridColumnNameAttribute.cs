/*
 * Tags a property with the grid column name that DataPropertyFactory tries before the property's
 * own name. It allows one per property, is not inherited, and passes the name through
 * Guard.NotNullOrEmpty.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.Data
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class JqGridColumnNameAttribute : Attribute
    {
        public JqGridColumnNameAttribute(string columnName)
        {
            Guard.NotNullOrEmpty(() => columnName, columnName);
            ColumnName = columnName;
        }

        public string ColumnName { get; private set; }
    }
}
