/*
 * Stores work packages: create one, fetch one by id or a list, change task status, and link an
 * action id.
 */
using CydeTec.Model.WorkPackages;
using System.Collections.Generic;

namespace CydeTec.Model.Data.WorkPackages
{
    public interface IWorkPackageRepository
    {
        void CreateWorkPackage(WorkPackage package);
        /// <summary>
        /// Called with no arguments, this uses no username and an Active status filter.
        /// </summary>
        IEnumerable<WorkPackage> GetWorkPackages(string username = null, WorkPackageTaskStatus filterTaskStatus = WorkPackageTaskStatus.Active);
        WorkPackage GetWorkPackage(int id);
        void UpdateTaskStatus(int id, WorkPackageTaskStatus status);
        void AssociateAction(int id, int actionId);
    }
}
