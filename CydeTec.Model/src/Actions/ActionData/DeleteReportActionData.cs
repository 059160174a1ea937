/*
 * Report action data for deletes, whose management event depends on whether files are quarantined.
 */
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Scheduling;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.ActionData
{
    public class DeleteReportActionData : ReportActionData
    {
        /// <summary>
        /// Internal, so instances come from the factories; containers and annotation default to
        /// null.
        /// </summary>
        internal DeleteReportActionData(int id,
                                        ActionConfiguration configuration,
                                        string username,
                                        TaskData task,
                                        bool hasData,
                                        IDictionary<int, string> containers = null,
                                        string annotation = null)
            : base(id, configuration, username, task, hasData, containers, null, annotation)
        { }

        public override ManagementReportEvent ManagementReportEvent
        {
            get
            {
                // A QuarantineFiles value of None reports DeleteAction; any other value reports
                // QuarantineAction.
                return ReportActionConfiguration.QuarantineFiles == QuarantineFiles.None ? ManagementReportEvent.DeleteAction : ManagementReportEvent.QuarantineAction;
            }
        }
    }
}
