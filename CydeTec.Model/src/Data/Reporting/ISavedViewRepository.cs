using System.Collections.Generic;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// A null username, the default, means no user is given. Clones are marked pending, and updates
    /// only apply values that are not null.
    /// </summary>
    public interface ISavedViewRepository
    {
        /// <summary>
        /// Gets saved report views
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        IEnumerable<SavedView> GetSavedViews(string username = null);

        /// <summary>
        /// Returns saved view entities for the given location id
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<SavedView> GetSavedViewsByLocation(int locationId);

        /// <summary>
        /// Deletes any saved views with the given location id
        /// </summary>
        /// <param name="locationId"></param>
        void DeleteSavedViewsByLocation(int locationId);

        /// <summary>
        /// Gets a saved view by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        SavedView GetSavedView(int id);

        /// <summary>
        /// Saves the given save report view
        /// </summary>
        /// <param name="savedView"></param>
        /// <returns>The saved report view id</returns>
        int SaveView(SavedView savedView);

        /// <summary>
        /// Updates the given saved report views with any non-null values
        /// </summary>
        /// <param name="viewIds"></param>
        /// <param name="viewName"></param>
        /// <param name="preCacheDataTable">
        /// When true the validity of the operation is checked and then the data table cache is generated for the given report.
        /// </param>
        void UpdateSavedViews(IEnumerable<int> viewIds, string viewName, bool preCacheDataTable = false);

        /// <summary>
        /// Clones the given saved report view and marks it pending
        /// </summary>
        /// <param name="id"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        SavedView CloneSavedView(int id, string username);

        /// <summary>
        /// Returns a list of users and gro(s) that can read this saved report view
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IEnumerable<SavedViewReviewer> GetPermittedReviewers(int id);

        /// <summary>
        /// Sets the list of users and groups that can read this saved report view
        /// </summary>
        /// <param name="id"></param>
        /// <param name="reviewers"></param>
        void SavePermittedReviewers(int id, IEnumerable<SavedViewReviewer> reviewers);

        /// <summary>
        /// Deletes a collection of saved view instances identified by and ordered given list of ids.
        /// The lists of ids may be of any length.
        /// </summary>
        /// <param name="ids"></param>
        void DeleteSavedViews(IEnumerable<int> ids);

        /// <summary>
        /// Returns reports matching hashkey, name and location
        /// </summary>
        /// <param name="hashKey"></param>
        /// <param name="name"></param>
        /// <param name="reportTypeId"></param>
        /// <param name="locationId"></param>
        /// <param name="aoiId"></param>
        /// <returns></returns>
        SavedViewValidationResult IsSavedReportViewValid(byte[] hashKey, string name, int reportTypeId, int locationId, int aoiId);

        /// <summary>
        /// Returns whether any saved report view is assigned to any group
        /// </summary>
        /// <returns></returns>
        bool IsAnySavedViewAssignedToAGroup();
    }
}
