/*
 * Action data for acting on a duplication report, built around a
 * DuplicationCleanserActionConfiguration that the constructor insists on. It always marks itself
 * as having data. It summarises itself by action type and report name, and adds the archive path
 * when a DeleteDuplicate quarantines files. Its only dependency is the quarantine location,
 * computed on first request; source locations are not supported.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CydeTec.Model.Actions.ActionData
{
    public class DuplicationReportActionData : ActionDataBase
    {
        private IEnumerable<int> _associatedLocations;

        internal DuplicationReportActionData(int id,
                                             ActionConfiguration configuration,
                                             string username,
                                             TaskData task,
                                             string annotation = null)
            : base(id, configuration, username, task, true, annotation)
        {
            // A null configuration also fails this type test, so it throws here too.
            if (!(configuration is DuplicationCleanserActionConfiguration))
            {
                throw new ArgumentException("Supplied configuration must be a DuplicationCleanserActionConfiguration");
            }
            InternalActionConfiguration = configuration as DuplicationCleanserActionConfiguration;
        }

        protected DuplicationCleanserActionConfiguration InternalActionConfiguration { get; set; }


        /// <summary>
        /// The taskType argument is ignored; for report name R the result is the action type passed
        /// through FormatCamelCase, followed by " Action for R".
        /// </summary>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            return string.Format("{0} Action for {1}", InternalActionConfiguration.ActionType.ToString().FormatCamelCase(), InternalActionConfiguration.DuplicationReportName);
        }

        public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            StringBuilder description = new StringBuilder();

            description.Append(GetOptionsSummary());
            if (InternalActionConfiguration.QuarantineFiles != QuarantineFiles.None && InternalActionConfiguration.ActionType == ActionType.DeleteDuplicate)
            {
                // Reads QuarantineLocation.Path.LocalPath; the factories fill QuarantineLocation
                // only when QuarantineFiles is not None.
                description.AppendFormat("; Archive Location: {0};", InternalActionConfiguration.QuarantineLocation.Path.LocalPath);
            }

            return description.ToString();
        }

        public override ManagementReportEvent ManagementReportEvent
        {
            get
            {
                return InternalActionConfiguration.QuarantineFiles == QuarantineFiles.None ?
                        ManagementReportEvent.DeleteDuplicateAction : ManagementReportEvent.QuarantineDuplicateAction;
            }
        }

        public override Dependencies GetDependencies()
        {
            return new Dependencies
            {
                AssociatedLocations = GetAssociatedLocations(),
            };
        }

        public override IEnumerable<Location> GetSourceLocations()
        {
            // Any call throws NotSupportedException; this action exposes its scope only through
            // GetDependencies.
            throw new NotSupportedException();
        }

        private IEnumerable<int> GetAssociatedLocations()
        {
            // A non-null cached list is reused, while a null result is recomputed on every call.
            if(_associatedLocations != null) { return _associatedLocations; }

            // Only a quarantining DeleteDuplicate with a known quarantine location yields a
            // dependency; IgnoreDuplicate or plain deletion returns null.
            if (InternalActionConfiguration.QuarantineFiles != QuarantineFiles.None && InternalActionConfiguration.ActionType == ActionType.DeleteDuplicate && InternalActionConfiguration.QuarantineLocation != null)
            {
                _associatedLocations = new List<int> { InternalActionConfiguration.QuarantineLocation.ResourceId };
            }

            return _associatedLocations;
        }
    }
}
