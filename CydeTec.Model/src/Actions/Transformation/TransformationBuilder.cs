/*
 * Creates transformation sets and single transformations, checking the arguments through Guard
 * before constructing anything.
 */
using CydeTec.Core;

namespace CydeTec.Model.Actions.Transformation
{
    public static class TransformationBuilder
    {
        /// <summary>
        /// The name must not be empty. totalTransformations is the stored count, which
        /// TransformationSet reports only until transformations are added.
        /// </summary>
        public static TransformationSet Build(int tsid, string name, int totalTransformations = 0)
        {
            Guard.ArgumentNullOrEmpty(name, "name");

            return new TransformationSet
            {
                Id = tsid,
                Name = name,
                TotalTransformations = totalTransformations
            };
        }


        public static Transformation Build(int id, string oldValue, string newValue,
                                           TransformationAction action, TransformationTarget target)
        {
            // The old value must not be empty, and both enum values are guarded as positive, so a
            // zero member is refused. The last check concerns a Replace action given an empty new
            // value.
            Guard.ArgumentNullOrEmpty(oldValue, "oldValue");
            Guard.ArgumentNotGreaterThanZero((int)action, "action");
            Guard.ArgumentNotGreaterThanZero((int)target, "target");
            Guard.ArgumentIsNotAsExpected(() => action == TransformationAction.Replace && string.IsNullOrEmpty(newValue),
                                          "action", "newValue");

            return new Transformation(id, oldValue, newValue, action, target);
        }
    }
}
