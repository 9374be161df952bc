using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Accepts three licence-plate forms and returns only the six digits; returns null when none match.
/// </summary>
public static class SolteraBarcodeParser
{
    /// <summary>
    /// Only the first form is anchored at both ends, so "P123456X" still yields "123456" while
    /// "123456RPX" yields null.
    /// </summary>
    public static string TryParse(string barcode)
    {
        // 6 digits followed by 'RP'
        var matchLicense = Regex.Match(barcode, @"^(\d{6})RP$");
        // 'P' followed by 6 digits
        var matchLicense2 = Regex.Match(barcode, @"^P(\d{6})");
        // 'C' followed by 6 digits
        var matchLicense3 = Regex.Match(barcode, @"^C(\d{6})");

        // Return the first non-empty match, stripping prefix/suffix
        string result = new[] { matchLicense, matchLicense2, matchLicense3 }
            .Where(m => m.Success)
            .Select(m => m.Groups[1].Value)
            .FirstOrDefault();

        return result;
    }
}
