/*
 * Enumerates work package task states; Unitialized is the default zero value.
 */
namespace CydeTec.Model.WorkPackages
{
  public enum WorkPackageTaskStatus
  {
    Unitialized,
    Assigned,
    Active,
    Completed,
    Approved,
    Rejected
  }
}
