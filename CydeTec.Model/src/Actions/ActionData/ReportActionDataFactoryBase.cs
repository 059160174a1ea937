/*
 * Gives report-based action factories shared guard checks for client DTOs and stored rows, each
 * ending with a check that the concrete factory supports the action type.
 */
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Providers.Actions;
using CydeTec.Model.Topology;
using System;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Base class for report based Action Data factories.
    /// </summary>
    public abstract class ReportActionDataFactoryBase : ActionDataFactoryBase
    {
        protected void VerifyCommon(ActionDataDto dto)
        {
            Guard.NotNull(() => dto, dto);
            Guard.ArgumentNull(dto.SavedView, "savedView");
            Guard.ArgumentNullOrEmpty(dto.CurrentUser, "currentUser");

            VerifyActionType(dto.ActionType);
        }

        protected void VerifyCommon(DbActionData db)
        {
            Guard.NotNull(() => db, db);
            Guard.ArgumentNotGreaterThanZero(db.Id, "Id");
            // A stored report action needs at least one scope: a source location or an AOI.
            Guard.EitherOrArgumentsRequired(db.SourceLocation, db.Aoi, "SourceLocation", "AOI");
            Guard.ArgumentNullOrEmpty(db.Username, "Username");

            VerifyConfiguration(db);
        }

        /// <summary>
        /// Virtual, so factories can tighten the configuration checks; the delete factory reaches
        /// it both through VerifyCommon and again when building the configuration.
        /// </summary>
        protected virtual void VerifyConfiguration(DbActionData db)
        {
            Guard.NotNull(() => db, db);
            Guard.ArgumentNotGreaterThanZero(db.ConfigurationId, "ConfigurationId");
            Guard.ArgumentNullOrEmpty(db.ConfigurationName, "ConfigurationName");
            Guard.ArgumentNull(db.SavedViewConfiguration, "SavedViewConfiguration");

            VerifyActionType(db.ActionType);
        }
    }
}
