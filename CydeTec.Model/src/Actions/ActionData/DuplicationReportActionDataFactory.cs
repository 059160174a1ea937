/*
 * Creates duplication report action data for DeleteDuplicate and IgnoreDuplicate, from a stored
 * row or a client DTO. Both paths fetch the quarantine location from the injected provider only
 * when files are quarantined. Both also read the LeaveShortcuts app setting to decide
 * CreateShortcuts. A stored row without AOI, source location or duplication report id comes back
 * as skeleton data.
 */
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Providers.Actions;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace CydeTec.Model.Actions.ActionData
{
    public class DuplicationReportActionDataFactory : ActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.DeleteDuplicate,
            ActionType.IgnoreDuplicate
        };

        private readonly IQuarantineLocationProvider _quarantineLocationProvider;

        public DuplicationReportActionDataFactory(IQuarantineLocationProvider quarantineLocationProvider)
        {
            Guard.NotNull(() => quarantineLocationProvider, quarantineLocationProvider);

            _quarantineLocationProvider = quarantineLocationProvider;
        }

        public override IEnumerable<ActionType> SupportedActionTypes { get { return _supportedActionTypes; } }

        public override IActionData Create(DbActionData db)
        {
            if (IsSkeleton(db))
            {
                return CreateSkeletonActionData(db);
            }

            // Id and username are checked here because this factory does not use the report
            // verification helpers.
            Guard.ArgumentNotGreaterThanZero(db.Id, "Id");
            Guard.ArgumentNullOrEmpty(db.Username, "Username");

            // CreateConfiguration checks the action type, configuration id and name, and report
            // id, so those errors surface from this call.
            var config = CreateConfiguration(db);
            
            return new DuplicationReportActionData(db.Id, config, db.Username, db.Task);
        }

        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            VerifyActionType(db.ActionType);

            Guard.ArgumentNotGreaterThanZero(db.ConfigurationId, "ConfigurationId");
            Guard.ArgumentNullOrEmpty(db.ConfigurationName, "ConfigurationName");

            // A missing id or one of 0 or below is rejected; for example, -1 throws while 12
            // passes.
            if (!db.DuplicationReportId.HasValue || db.DuplicationReportId.Value <= 0)
            {
                throw new ArgumentException("Duplication Report Id is required", "DuplicationReportId");
            }

            Location quarantineLocation = null;
            // Non-quarantining actions get no location, which also leaves their dependency list
            // null.
            if (db.QuarantineFiles != QuarantineFiles.None)
            {
                quarantineLocation = _quarantineLocationProvider.GetQuarantineLocation();
            }
            
            // A missing or empty setting means true. Otherwise Convert.ToBoolean parses it, so
            // "false" gives false and a value such as "no" throws FormatException.
            string leaveShortcuts = ConfigurationManager.AppSettings["LeaveShortcuts"];

            return new DuplicationCleanserActionConfiguration()
            {
                Id = db.ConfigurationId,
                Name = db.ConfigurationName,
                ActionType = db.ActionType,
                DuplicationReportId = db.DuplicationReportId.Value,
                DuplicationReportName = db.DuplicationReportName,
                QuarantineFiles = db.QuarantineFiles,
                QuarantineLocation = quarantineLocation,
                CreateShortcuts = string.IsNullOrEmpty(leaveShortcuts) || Convert.ToBoolean(leaveShortcuts)
            };
        }

        /// <summary>
        /// New actions carry no configuration id or name, get id 0 and no task, and take the DTO's
        /// report id as given.
        /// </summary>
        public override IActionData Create(ActionDataDto dto)
        {
            VerifyActionType(dto.ActionType);
            Guard.ArgumentNullOrEmpty(dto.CurrentUser, "currentUser");

            // Determines whether or not to leave shortcuts behind after an action
            string leaveShortcuts = ConfigurationManager.AppSettings["LeaveShortcuts"];

            Location quarantineLocation = null;
            if (dto.QuarantineFiles != QuarantineFiles.None)
            {
                quarantineLocation = _quarantineLocationProvider.GetQuarantineLocation();
            }

            var config = new DuplicationCleanserActionConfiguration
            {
                ActionType = dto.ActionType,
                DuplicationReportId = dto.DuplicationReportId,
                DuplicationReportName = dto.DuplicationReportName,
                QuarantineFiles = dto.QuarantineFiles,
                QuarantineLocation = quarantineLocation,
                CreateShortcuts = string.IsNullOrEmpty(leaveShortcuts) || Convert.ToBoolean(leaveShortcuts)
            };
            
            return new DuplicationReportActionData(0, config, dto.CurrentUser, null);
        }
    }
}
