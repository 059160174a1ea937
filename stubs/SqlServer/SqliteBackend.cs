// Stand-in for Microsoft SQL Server: the databases. Catalog X is the SQLite file X.db in the data
// folder, also reachable under the schema name dbo; the SQL runs on it through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqliteBackend
    {
        private readonly string _folder;

        public SqliteBackend(string folder)
        {
            _folder = folder;
        }

        /// <summary>Creates a catalog that does not exist yet from a script.</summary>
        public void Seed(string catalog, string script)
        {
            if (FindFile(catalog) != null)
            {
                return;
            }
            using (var session = new SqliteSession(catalog, Path.Combine(_folder, catalog + ".db"), SqliteOpenMode.ReadWriteCreate))
            {
                session.Execute(script, new List<RpcParameter>(), out _);
            }
        }

        /// <summary>Opens an existing catalog (names match without regard to case); null when there is none.</summary>
        public SqliteSession Open(string catalog)
        {
            string file = FindFile(catalog);
            if (file != null)
            {
                return new SqliteSession(Path.GetFileNameWithoutExtension(file), file, SqliteOpenMode.ReadWrite);
            }
            // A master catalog without a file opens as an empty in-memory database, without the
            // system tables of SQL Server's master.
            return string.Equals(catalog, "master", StringComparison.OrdinalIgnoreCase)
                ? new SqliteSession("master", ":memory:", SqliteOpenMode.Memory)
                : null;
        }

        private string FindFile(string catalog)
        {
            return Directory.GetFiles(_folder, "*.db")
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), catalog, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class SqliteSession : IDisposable
    {
        private readonly SqliteConnection _connection;

        public SqliteSession(string catalog, string file, SqliteOpenMode mode)
        {
            Catalog = catalog;
            _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = mode, Pooling = false }.ToString());
            _connection.Open();
            if (mode != SqliteOpenMode.Memory)
            {
                using (var attach = _connection.CreateCommand())
                {
                    // Attaching the same file again under the name dbo lets dbo.Table names
                    // resolve, where SQL Server treats dbo as a schema inside the catalog.
                    attach.CommandText = "ATTACH DATABASE $file AS dbo";
                    attach.Parameters.AddWithValue("$file", file);
                    attach.ExecuteNonQuery();
                }
            }
        }

        public string Catalog { get; }

        /// <summary>
        /// Runs the statements with the named values bound. A table-valued parameter becomes a
        /// temporary table filled with its rows, named after the parameter, with the columns of
        /// the table its type names (a user table type is defined by a table of the same name).
        /// </summary>
        public List<ResultSet> Execute(string sql, List<RpcParameter> parameters, out int recordsAffected)
        {
            var tables = new List<string>();
            try
            {
                using (var command = _connection.CreateCommand())
                {
                    foreach (var parameter in parameters)
                    {
                        if (parameter.Value is TableValue table)
                        {
                            string tableName = parameter.Name.TrimStart('@');
                            CreateTableVariable(tableName, table);
                            tables.Add(tableName);
                            sql = Regex.Replace(sql, Regex.Escape(parameter.Name) + @"\b", "temp.\"" + parameter.Name + "\"", RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            command.Parameters.AddWithValue(parameter.Name, ToSqlite(parameter.Value));
                        }
                    }
                    command.CommandText = sql;

                    var results = new List<ResultSet>();
                    using (var reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                results.Add(Read(reader));
                            }
                        }
                        while (reader.NextResult());
                        recordsAffected = reader.RecordsAffected;
                    }
                    return results;
                }
            }
            catch (SqliteException ex)
            {
                // Database errors are reported as 50000 plus the SQLite error code, not under SQL
                // Server's own error numbers.
                throw new SqlFailure(50000 + ex.SqliteErrorCode, ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                throw new SqlFailure(137, ex.Message);
            }
            finally
            {
                foreach (var table in tables)
                {
                    using (var drop = _connection.CreateCommand())
                    {
                        drop.CommandText = "DROP TABLE IF EXISTS temp.\"@" + table + "\"";
                        drop.ExecuteNonQuery();
                    }
                }
            }
        }

        private void CreateTableVariable(string name, TableValue table)
        {
            var columns = new List<string>();
            using (var info = _connection.CreateCommand())
            {
                info.CommandText = "SELECT name FROM pragma_table_info($type)";
                info.Parameters.AddWithValue("$type", table.TypeName);
                using (var reader = info.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(0));
                    }
                }
            }
            if (columns.Count != table.ColumnCount)
            {
                throw new SqlFailure(2715, "Column, parameter, or variable @" + name + ": Cannot find data type " + table.Schema + "." + table.TypeName + ".");
            }

            using (var create = _connection.CreateCommand())
            {
                // The temporary table's columns carry no declared types and the table stays
                // writable, unlike SQL Server's typed, read-only table-valued parameter.
                create.CommandText = "CREATE TEMP TABLE \"@" + name + "\" (" + string.Join(", ", columns.Select(c => "\"" + c.Replace("\"", "\"\"") + "\"")) + ")";
                create.ExecuteNonQuery();
            }
            foreach (var row in table.Rows)
            {
                using (var insert = _connection.CreateCommand())
                {
                    insert.CommandText = "INSERT INTO temp.\"@" + name + "\" VALUES (" + string.Join(", ", row.Select((v, i) => "$v" + i)) + ")";
                    for (int i = 0; i < row.Length; i++)
                    {
                        insert.Parameters.AddWithValue("$v" + i, ToSqlite(row[i]));
                    }
                    insert.ExecuteNonQuery();
                }
            }
        }

        private static object ToSqlite(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case DateTime date:
                    // Dates and GUIDs are stored as text, so they come back in results as nvarchar
                    // rather than as datetime or uniqueidentifier.
                    return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case Guid guid:
                    return guid.ToString().ToUpperInvariant();
                case bool flag:
                    return flag ? 1L : 0L;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Reads all rows, then picks each column's wire type from the values (SQLite types are per
        /// value): all integers give bigint, all numbers float, all blobs varbinary, else nvarchar.
        /// </summary>
        private static ResultSet Read(SqliteDataReader reader)
        {
            var result = new ResultSet();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                result.Rows.Add(row);
            }

            // Column wire types come from the returned values, or from the declared type name when
            // every value is null, not from SQL Server's declared column types.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var values = result.Rows.Select(r => r[i]).Where(v => v != null).ToList();
                string declared = (reader.GetDataTypeName(i) ?? "").ToUpperInvariant();
                ColumnType type;
                if (values.Count == 0)
                {
                    type = declared.Contains("INT") ? ColumnType.BigInt
                        : declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB") ? ColumnType.Float
                        : declared.Contains("BLOB") ? ColumnType.VarBinary
                        : ColumnType.NVarChar;
                }
                else if (values.All(v => v is long))
                {
                    type = ColumnType.BigInt;
                }
                else if (values.All(v => v is long || v is double))
                {
                    type = ColumnType.Float;
                }
                else if (values.All(v => v is byte[]))
                {
                    type = ColumnType.VarBinary;
                }
                else
                {
                    type = ColumnType.NVarChar;
                }

                bool isLong = type == ColumnType.VarBinary
                    ? values.Any(v => ((byte[])v).Length > 8000)
                    : type == ColumnType.NVarChar && values.Any(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length > 4000);
                result.Columns.Add(new ResultColumn { Name = reader.GetName(i), Type = type, Long = isLong });
            }
            return result;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
