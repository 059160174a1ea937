/*
 * Collects custom queries, keeping only those that are not flagged corrupt and that pass IsValid.
 * Each rejected query instead produces a message naming its Id, which is logged as a warning
 * through NLog and added to Errors. Queries and Errors expose the two lists as enumerables.
 */
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using NLog;

namespace CydeTec.Model.Reporting
{
    public class CustomQueryContext
    {
        private readonly ICollection<CustomQuery> _queries;
        private readonly ICollection<string> _errors;

        private const string QueryErrorTemplate = "Custom Query file {0} must have a Query Name, Sql Query and all parameters must have a name and description.";
        private const string QueryCorruptErrorTemplate = "Custom Query file {0} could not be loaded. Query files must contain valid Xml.";

        private static readonly Logger _log = LogManager.GetCurrentClassLogger();

        public CustomQueryContext()
        {
            _queries = new List<CustomQuery>();
            _errors = new List<string>();
        }

        public IEnumerable<CustomQuery> Queries => _queries;

        public IEnumerable<string> Errors => _errors;

        public void AddQuery(CustomQuery query)
        {
            Guard.NotNull(() => query, query);

            // The corrupt check comes first, so a query that failed to load gets the XML message
            // rather than the missing-fields message.
            if (query.IsCorrupt)
            {
                AddError(QueryCorruptErrorTemplate.FormatWith(query.Id));
                return;
            }

            if (!query.IsValid())
            {
                AddError(QueryErrorTemplate.FormatWith(query.Id));
                return;
            }

            _queries.Add(query);
        }

        /// <summary>
        /// Every rejection goes to both the log and Errors, so callers can show all messages after
        /// loading.
        /// </summary>
        private void AddError(string errorMessage)
        {
            _log.Warn(errorMessage);
            _errors.Add(errorMessage);
        }
    }
}
