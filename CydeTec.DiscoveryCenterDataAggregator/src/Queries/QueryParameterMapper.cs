/*
 * Converts a QueryParameter into an ADO.NET parameter. A name equal to @paths in any case becomes
 * a table-valued parameter; every other name becomes a plain SqlParameter holding the string
 * value.
 */
using System.Data.Common;
using System.Data.SqlClient;
using CydeTec.ConnectorsFramework;
using CydeTec.Core.Data;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
    public static class QueryParameterMapper
    {
        private const string PathsParameterName = "@paths";
        
        public static DbParameter MapQueryParameter(QueryParameter queryParameter)
        {
            string parameterName = queryParameter.Name.ToLower();
            if (parameterName == PathsParameterName)
            {
                return MapPathsParameter(queryParameter);
            }

            return new SqlParameter(queryParameter.Name, queryParameter.Value);
        }

        private static SqlParameter MapPathsParameter(QueryParameter pathsQueryParameter)
        {
            // The value is a |-separated list of URIs; each one is split into folder parts by
            // UriUtilities and rejoined with |, giving one table entry per path.
            var paths = pathsQueryParameter.Value.Split('|');
            var splitPaths = new string[paths.Length];

            for (int i = 0; i < paths.Length; i++)
            {
                string[] splitPath = UriUtilities.SplitFolderPath(new System.Uri(paths[i]));
                splitPaths[i] = string.Join('|'.ToString(), splitPath);
            }

            // The constant lowercase name is used, whatever case the input had.
            SqlParameter pathsParameter = SqlParameterFactory.BuildStringTableParameter(PathsParameterName, splitPaths);
            pathsParameter.TypeName = "[dbo].[StringTable]";

            return pathsParameter;
        }
    }
}
