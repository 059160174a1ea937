/*
 * Holds one UI restriction with its reason, checked once in the constructor and read-only
 * afterwards.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.UI
{
    public class UiRestriction
    {
        public UiRestriction(RestrictionType restriction, RestrictionReason reason)
        {
            // Restriction values of zero or below and an Unknown reason are rejected here.
            Guard.ArgumentNotGreaterThanZero((int) restriction, "restriction");

            if (reason == RestrictionReason.Unknown)
                throw new ArgumentException("Restriction reason must be provided.", "reason");

            Restriction = restriction;
            Reason = reason;
        }

        public RestrictionType Restriction { get; private set; }
        public RestrictionReason Reason { get; private set; }
    }
}
