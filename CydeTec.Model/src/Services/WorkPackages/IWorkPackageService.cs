/*
 * Declares creating and looking up work packages, per-user steps keyed by package id for loading,
 * completing and approving a package, and linking a created action to a package.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CydeTec.Core.Permissions;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.WorkPackages;

namespace CydeTec.Model.Services.WorkPackages
{
  [SuppressMessage("ReSharper", "PreferConcreteValueOverDefault")]
  public interface IWorkPackageService
  {
    void CreateWorkPackages(IEnumerable<WorkPackage> packages);
    IEnumerable<WorkPackage> GetWorkPackages(string username = null, bool getAll = false);
    WorkPackage GetWorkPackage(int id);
    void PackageLoaded(int id, string currentUser);
    void PackageCompleted(int id, string currentUser);
    void PackageApprove(int id, string currentUser);
    void AssociateAction(IActionData action, IActionCreationContext creationContext);
  }
}
