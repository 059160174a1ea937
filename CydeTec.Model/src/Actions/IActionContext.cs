using System;
using System.Collections.Generic;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Performance;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Action Context data to be processed.
    /// </summary>
    public interface IActionContext
    {
        /// <summary>
        /// Gets the task unique identifier that is being processed.
        /// </summary>
        long TaskId { get; }

        /// <summary>
        /// Gets the action data.
        /// </summary>
        IActionData ActionData { get; }

        /// <summary>
        /// Gets the statistics, stores processing errors.
        /// </summary>
        /// <value>
        /// The statistics.
        /// </value>
        IProcessStatistics Statistics { get; }

        /// <summary>
        /// Gets a value indicating whether the context has been processed successfully.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        bool IsSuccessful { get; }

        /// <summary>
        /// Gets a value indicating whether in this context original files should be kept.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this original files should be kept; otherwise, <c>false</c>.
        /// </value>
        bool KeepFiles { get; }

        /// <summary>
        /// Gets a value indicating whether in this context original files should be deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if original files should be deleted; otherwise, <c>false</c>.
        /// </value>
        bool DeleteFiles { get; }

        /// <summary>
        /// Gets the list of locations (or sub-locations) to use as start locations.
        /// This is either the Locations collection of an AoI, or just the one Location.
        /// </summary>
        IEnumerable<Location> StartLocations { get; }

        /// <summary>
        /// Gets the work item identifier.
        /// </summary>
        int WorkItemId { get; set; }

        /// <summary>
        /// Gets the action type.
        /// </summary>
        /// <returns></returns>
        ActionType GetActionType();

        /// <summary>
        /// Gets the type of the action as a friendly name.
        /// </summary>
        /// <returns></returns>
        string GetActionTypeName();

        /// <summary>
        /// Gets the cleanup of empty containers.
        /// </summary>
        /// <returns></returns>
        CleanUpContainerAction GetCleanupEmptyContainers();

        /// <summary>
        /// Gets the mapping set identifier.
        /// </summary>
        /// <returns>Mapping set ID, or 0 if no mapping set available.</returns>
        int GetMappingSetId();

        /// <summary>
        /// Gets the transformation set identifier.
        /// </summary>
        /// <returns>Transformation set ID, or 0 if no transformation set available.</returns>
        int GetTransformationSetId();

        /// <summary>
        /// Gets whether to create shortcuts.
        /// </summary>
        /// <returns></returns>
        bool GetCreateShortcuts();

        /// <summary>
        /// Gets the target location.
        /// </summary>
        /// <returns></returns>
        Location GetTargetLocation();

        /// <summary>
        /// Gets the migrate field identifier.
        /// </summary>
        /// <returns></returns>
        int GetMigrateFieldId();

        /// <summary>
        /// Gets the migrate field name.
        /// </summary>
        /// <returns></returns>
        string GetMigrateFieldName();

        /// <summary>
        /// Gets whether to migrate unclassified files
        /// </summary>
        /// <returns></returns>
        bool GetMigrateUnclassifiedFiles();

        /// <summary>
        /// Gets whether to copy security permissions or not.
        /// </summary>
        /// <returns></returns>
        bool GetCopyPermissions();

        /// <summary>
        /// Gets the action to take when the target container exists already.
        /// </summary>
        /// <returns></returns>
        ExistingContainerPermissionAction GetExistingContainerPermissionAction();

        /// <summary>
        /// Gets whether the target location should remain after a move.
        /// </summary>
        /// <returns></returns>
        bool GetMoveWithFullHierarchy();

        /// <summary>
        /// Should the target structure node after a move begin at the object container being moved.
        /// </summary>
        /// <returns></returns>
        bool GetMoveWithRelativeHierarchy();

        /// <summary>
        /// Should the parent container remain in the source location
        /// </summary>
        /// <returns></returns>
        bool GetKeepParentContainer();

        /// <summary>
        /// Determines the maximum size that a container can grow to under this rationalisation approach.
        /// </summary>
        /// <returns></returns>
        int GetMaxContainerDepth();
    }
}
