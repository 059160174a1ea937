using System;

namespace CydeTec.Model.Actions.Transformation
{
    // Represents a single transformation in the transformation set
    public class Transformation
    {
        public Transformation(){}

        public Transformation(int id, string oldValue, string newValue,
                              TransformationAction action, TransformationTarget target)
        {
            Id = id;
            OldValue = oldValue;
            NewValue = newValue;
            TransformationAction = action;
            TransformationTarget = target;
        }

        public int Id { get; set; }
        public TransformationAction TransformationAction { get; set; }
        public TransformationTarget TransformationTarget { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }

        /// <summary>
        /// Equality means overlap, so List.Contains in TransformationSet treats overlapping
        /// mappings as duplicates, not only exact copies.
        /// </summary>
        public override bool Equals(object obj)
        {
            return OverLap(obj as Transformation);
        }

        /// <summary>
        /// Two transformations overlap if their actions are the same
        /// and one of their targets is included in the other, and their
        /// old and new values are the same.
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        protected bool OverLap(Transformation tran)
        {
            // Targets are compared as flags: a target whose flags include all of the other's
            // counts as a match. Old and new values must match exactly and case-sensitively, with
            // two nulls counting as equal.
            if (tran != null
                && TransformationAction == tran.TransformationAction
                && (TransformationTarget.HasFlag(tran.TransformationTarget)
                || tran.TransformationTarget.HasFlag(TransformationTarget))
                && string.Equals(OldValue, tran.OldValue)
                && string.Equals(NewValue, tran.NewValue))
            {
                return true;
            }

            return false;
        }
    }
}
