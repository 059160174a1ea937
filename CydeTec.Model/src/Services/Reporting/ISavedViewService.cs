/*
 * Declares the saved-view contract. It covers listing views, optionally ignoring the user filter
 * or by location, and saving, renaming, bulk updating, cloning, validating and deleting views. It
 * also covers notifying reviewers, which is asynchronous and returns a list of strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Services.Reporting
{
    public interface ISavedViewService
    {
        IEnumerable<SavedView> GetSavedViews(bool ignoreUserFilter = false);

        IEnumerable<SavedView> GetSavedViewsByLocation(int locationId);

        SavedView GetSavedView(int id);

        int SaveView(SavedView view);

        /// <summary>
        /// quickLoad defaults to false and reviewers defaults to null.
        /// </summary>
        void UpdateSavedView(int viewId, string viewName, bool quickLoad = false, IEnumerable<SavedViewReviewer> reviewers = null);

        /// <summary>
        /// Here quickLoad is a nullable bool with no default, unlike the single-view update where
        /// it defaults to false.
        /// </summary>
        void BulkUpdateSavedView(IEnumerable<int> savedViewIds, bool? quickLoad, IEnumerable<SavedViewReviewer> reviewers = null);

        /// <summary>
        /// Takes both the previous and the new reviewers, so the caller supplies both lists.
        /// </summary>
        Task<IList<string>> NotifyReviewers(int viewId, IEnumerable<SavedViewReviewer> previousReviewers, IEnumerable<SavedViewReviewer> reviewers);

        Task<IList<string>> BulkNotifyReviewers(IEnumerable<int> savedViewIds, IEnumerable<SavedViewReviewer> previousReviewers, IEnumerable<SavedViewReviewer> reviewers);

        void DeleteSavedViews(IEnumerable<int> ids);

        /// <summary>
        /// Validation takes the hash key as a raw byte array, along with the name, report type,
        /// location and area ids.
        /// </summary>
        SavedViewValidationResult IsSavedViewValid(byte[] hashKey, string name, int reportTypeId, int locationId, int aoiId);

        SavedView CloneSavedView(int id, string username);

        void DeleteSavedViewsByLocation(int locationId);

        IEnumerable<SavedViewReviewer> GetPermittedReviewers(int id);
    }
}
