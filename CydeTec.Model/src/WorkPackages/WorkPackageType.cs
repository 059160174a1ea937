/*
 * Lists work package kinds; MarkupReview carries display text through its Description attribute.
 */
using System.ComponentModel;

namespace CydeTec.Model.WorkPackages
{
  public enum WorkPackageType
  {
    NotInitialized,
    [Description("Markup Review")]
    MarkupReview
  }
}
