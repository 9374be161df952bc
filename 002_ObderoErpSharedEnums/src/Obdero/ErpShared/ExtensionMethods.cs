using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Obdero.ErpShared;

public static class ExtensionMethods
{
    /// <summary>
    /// Falls back to the enum member name when no DisplayAttribute or no Name is set, so the result
    /// is never null for a defined value.
    /// </summary>
    public static string GetDisplayName(this Enum e) => GetDisplayAttribute(e)?.Name ?? e.ToString();
    public static string GetShortName(this Enum e) => GetDisplayAttribute(e)?.ShortName ?? e.ToString();
        
    private static DisplayAttribute GetDisplayAttribute(Enum e)
    {
        // For a value with no named field (an undefined or combined number), GetField returns null
        // and the result falls back to ToString.
        var displayAttr = e.GetType().GetField(e.ToString())?.GetCustomAttributes(false).AsEnumerable().OfType<DisplayAttribute>();
        return displayAttr?.FirstOrDefault();
    }
        
    /// <summary>
    /// Inverse operation, parses an Enum display name for the specified comparison type into an Enum. 
    /// </summary>
    /// <example>
    /// E.g. "Normal Docket".ParseEnumFromDisplayName{ETicketType}() returns ETicketType.NormalDocket
    /// </example>
    public static TEnum? ParseEnumFromDisplayName<TEnum>(this string displayName, StringComparison comparisonType = StringComparison.Ordinal) 
        where TEnum : struct, Enum
    {
        // SingleOrDefault throws if two members share a display name, so ParseObderoMapView-style
        // duplicates ("Obdero Mapview" on 7 and 25) cannot be parsed back; no match returns null.
        return Enum.GetValues(typeof(TEnum))
            .OfType<TEnum?>()
            .SingleOrDefault(v => v.HasValue && v.GetDisplayName().Equals(displayName, comparisonType));
    }
}
