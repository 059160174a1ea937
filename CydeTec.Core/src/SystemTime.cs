using System;

namespace CydeTec.Core
{
    public static class SystemTime
    {
        /// <summary>
        /// The bounds are set before RestoreDefault. They are public mutable fields, so changing
        /// them changes what CanAddDays accepts.
        /// </summary>
        static SystemTime()
        {
            MinValue = new DateTime(1970, 1, 1);
            MaxValue = new DateTime(2038, 12, 31);

            RestoreDefault();
        }

        public static DateTime MinValue;
        public static DateTime MaxValue;
        
        /// <summary>
        /// Gets the current time in UTC from default or user-defined source.
        /// </summary>
        public static Func<DateTime> GetUtcNow { get; set; }
        
        /// <summary>
        /// Gets the current time in LocalTime from default or user-defined source.
        /// </summary>
        public static Func<DateTime> GetNow { get; set; }
        
        /// <summary>
        /// Restores default time sources.
        /// </summary>
        public static void RestoreDefault()
        {
            // Replacing GetUtcNow or GetNow fixes the time for callers of UtcNow and Now; this
            // puts the system clock back.
            GetUtcNow = () => DateTime.UtcNow;
            GetNow = () => DateTime.Now;
        }

        public static DateTime UtcNow
        {
            get { return GetUtcNow(); }
        }

        public static DateTime Now
        {
            get { return GetNow(); }
        }
    }
}
