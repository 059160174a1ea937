using System;

namespace CydeTec.Core.StringUtils
{
    /// <summary>
    /// Formats a DateTime as the display name of the passed time zone, adding the daylight name
    /// when daylight saving time is observed at that time. Other values are formatted as usual.
    /// </summary>
    public class TimeZoneFormatter : IFormatProvider, ICustomFormatter
    {
        private readonly TimeZoneInfo timeZoneInfo;

        public TimeZoneFormatter(TimeZoneInfo zoneInfo = null)
        {
            if (zoneInfo == null)
            {
                zoneInfo = TimeZoneInfo.Local;
            }
            timeZoneInfo = zoneInfo;
        }

        public object GetFormat(Type formatType)
        {
            if (formatType != typeof(ICustomFormatter)) return null;
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if(arg is DateTime)
            {
                var time = (DateTime)arg;
                // With an Unspecified kind, the DateTime is interpreted as a time in this zone.
                // The DateTime's own value is never printed, only the zone name.
                if(timeZoneInfo.IsDaylightSavingTime(time))
                {
                    return string.Format("{0} ({1})", timeZoneInfo.DisplayName, timeZoneInfo.DaylightName);
                }
                else
                {
                    return timeZoneInfo.DisplayName;
                }
            }
            var formattable = arg as IFormattable;

            return (formattable != null)
                       ? formattable.ToString(format, formatProvider)
                       : (arg != null ? arg.ToString() : string.Empty);
        }
    }
}
