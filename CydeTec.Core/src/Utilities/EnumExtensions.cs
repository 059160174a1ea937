using System;
using System.ComponentModel;
using System.Linq;

namespace CydeTec.Core.Utilities
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the value's [Description] attribute, or the value's name when it has none
        /// (also for combined flags and undefined numbers).
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            if (field == null)
                return name;

            var attribute = field.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .OfType<DescriptionAttribute>()
                .FirstOrDefault();

            return attribute != null ? attribute.Description : name;
        }
    }
}
