using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Providers.Security;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Security;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Contextual Action Data populated by the Action Builder and consumed by the Action Processes
    /// </summary>
    public interface IActionData
        : IProvideDependencies, ISchedulerWorkItem
    {
        /// <summary>
        /// Database identifier of the action data.
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        ActionConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the username this action is performed under.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets the security names this action is performed under.
        /// </summary>
        string SecurityNames { get; set; }
        
        /// <summary>
        /// Gets the flag indicating if the user intentially 
        /// generated data in the associated saved view.
        /// </summary>
        bool HasData { get; set; }

        /// <summary>
        /// Gets the total file count.
        /// </summary>
        /// <value>
        /// The total file count.
        /// </value>
        int TotalFileCount { get; set; }

        /// <summary>
        /// Gets the total file size.
        /// </summary>
        /// <value>
        /// The total file size.
        /// </value>
        long TotalFileSize { get; set; }

        /// <summary>
        /// Gets the task this action is associated with.
        /// </summary>
        TaskData Task { get; set; }

        /// <summary>
        /// Gets the management report event.  Provides 
        /// summary information for management reporting.
        /// </summary>
        ManagementReportEvent ManagementReportEvent { get; }

        /// <summary>
        /// Gets the options summary - description of all selected
        /// options in friendly terms.
        /// </summary>
        /// <returns></returns>
        string GetOptionsSummary();

        /// <summary>
        /// Creation details such as the work package, when there is one.
        /// </summary>
        IActionCreationContext CreationContext { get; }
    }

    /// <summary>
    /// Builds action data and configurations for the action types listed in SupportedActionTypes,
    /// from database rows or DTOs.
    /// </summary>
    public interface IActionDataFactory
    {
        System.Collections.Generic.IEnumerable<ActionType> SupportedActionTypes { get; }
        IActionData Create(Data.DbModel.DbActionData db);
        ActionConfiguration CreateConfiguration(Data.DbModel.DbActionData db);
        IActionData Create(Dto.ActionDataDto dto);
    }

    /// <summary>
    /// Returns the factory registered for an action type.
    /// </summary>
    public interface IActionDataFactoryProvider
    {
        IActionDataFactory Get(ActionType actionType);
    }

    /// <summary>
    /// Read view of a report action for code that needs its report, selections and source.
    /// </summary>
    public interface IReportActionDataAdapter
    {
        ActionType GetActionType();

        Reporting.SavedViews.SavedView GetSavedView();

        Reporting.SavedViews.SavedViewConfiguration GetSavedViewConfiguration();

        bool IsAoiAction();

        Reporting.AreaOfInterest GetAreaOfInterest();

        Topology.Location GetLocation();

        string GetSelectionCsv();
        System.Collections.Generic.IEnumerable<int> GetContainersIds();
        string GetContainersCsv();
        string GetFilesCsv();

        string SecurityNames { get; set; }
    }
}
