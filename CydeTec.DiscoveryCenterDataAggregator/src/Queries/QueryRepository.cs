/*
 * Runs one CustomQuery on a given connection: maps its parameters, builds a text command with a
 * long timeout, opens the connection and passes the reader to QueryMapper.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
    public class QueryRepository
	{
		/// <summary>
		/// 420*60*2 = 50400 seconds, or 14 hours, used as the command timeout.
		/// </summary>
		public const int DbLongTimeout = 420*60*2;

		public IEnumerable<IEnumerable<string>> Execute(CustomQuery sqlQuery, SqlConnection conn)
		{
			DbParameter[] parameters = MapQueryParameters(sqlQuery.QueryParameters);

			using (DbCommand command = GetCommand(sqlQuery.SqlQuery, CommandType.Text, conn, DbLongTimeout, parameters))
			{
				conn.Open();
				// ExecuteReader runs here, but rows are read after this returns through Map's
				// iterator, while the connection opened above is still in use.
				return QueryMapper.Map(command.ExecuteReader());
			}
		}

        private DbParameter[] MapQueryParameters(IEnumerable<QueryParameter> sqlQueryQueryParameters)
        {
            return sqlQueryQueryParameters.Select(QueryParameterMapper.MapQueryParameter).ToArray();
        }

        protected DbCommand GetCommand(string cmdText, CommandType cmdType, DbConnection conn, int cmdTimeoutSeconds, params DbParameter[] parameters)
		{
			var command = new SqlCommand
			{
				CommandText = cmdText,
				Connection = conn as SqlConnection,
				CommandType = cmdType,
				CommandTimeout = cmdTimeoutSeconds
			};

			// Every command gets a return-value parameter ahead of the query's own parameters.
			var sqlParameter = new SqlParameter
			{
				ParameterName = "@ReturnValue}",
				DbType = DbType.Int32,
				Value = null,
				Direction = ParameterDirection.ReturnValue
			};
			command.Parameters.Add(sqlParameter);

			if (parameters.Length > 0)
			{
				command.Parameters.AddRange(parameters);
			}

			return command;
		}
	}
}
