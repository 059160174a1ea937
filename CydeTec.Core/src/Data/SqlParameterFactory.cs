using System.Data;
using System.Data.SqlClient;

namespace CydeTec.Core.Data
{
    /// <summary>
    /// Builds SQL Server parameters of shapes that SqlParameter has no direct constructor for.
    /// </summary>
    public static class SqlParameterFactory
    {
        /// <summary>
        /// A table-valued parameter holding one string column with one row per value. The caller
        /// names the user table type through <see cref="SqlParameter.TypeName"/>.
        /// </summary>
        public static SqlParameter BuildStringTableParameter(string name, string[] values)
        {
            var table = new DataTable();
            table.Columns.Add("Value", typeof(string));
            foreach (string value in values)
            {
                table.Rows.Add(value);
            }

            return new SqlParameter(name, SqlDbType.Structured)
            {
                Value = table
            };
        }
    }
}
