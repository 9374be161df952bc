using System;
using System.Linq;

namespace SmartSCAN.Misc
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Tries to find a DisplayAttribute for the given enum value and returns the Name if present, else the default enum value
        /// </summary>
        public static string DisplayName(this Enum e) => GetDisplayAttribute(e)?.Name ?? e.ToString();

        /// <summary>
        /// Tries to find a DisplayAttribute for the given enum value and returns the Shortname if present, else the default enum value
        /// </summary>
        public static string ShortName(this Enum e) => GetDisplayAttribute(e)?.ShortName ?? e.ToString();

        private static System.ComponentModel.DataAnnotations.DisplayAttribute? GetDisplayAttribute(Enum e)
        {
            // GetField matches by name, so a combined flags value or an undefined numeric value
            // has no field and yields null.
            var member = e.GetType().GetField(e.ToString());
            if (member is null) return null;

            // Only the first DisplayAttribute is used; enum fields normally carry at most one.
            return member.GetCustomAttributes(false)
                .AsEnumerable()
                .OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>()
                .FirstOrDefault();
        }
    }
}
