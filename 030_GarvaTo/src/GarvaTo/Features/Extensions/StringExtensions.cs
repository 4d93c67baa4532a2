/*
 * String helpers for null-tolerant comparison, lenient Uri parsing and stripping identifying parts
 * from a Uri string.
 */
using System;
using System.Text.RegularExpressions;

namespace GarvaTo.Features.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Comparison is case-insensitive ordinal unless another option is passed; two nulls are equal.
    /// </summary>
    public static bool EqualsSafe(this string target, string comparison, StringComparison options = StringComparison.OrdinalIgnoreCase)
    {
        if (target != null)
        {
            return target.Equals(comparison, options);
        }

        return comparison == null;
    }

    public static Uri AsUri(this string uriString)
    {
        Uri outputUri;
        // A string that cannot be parsed leaves outputUri null.
        Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out outputUri);
        return outputUri;
    }

    public static string AnonymiseUri(this string uriString)
    {
        const string Anonymisation = "/[id]/";
        const string TerritoryRegex = "/(([a-z]{2}\\d\\:)?([a-zA-Z0-9]{8})(-[a-zA-Z0-9]{4}){3}-([a-zA-Z0-9]{12})|\\d+)(\\/|$)";
        const string TerritorySearch = ".x/[a-z]{2}/";
        const string TerritoryReplace = ".x/[territory]/";

        // A '?' at index 0 is not treated as the start of a query, so that string is kept whole.
        int indexOfQueryString = uriString.IndexOf('?');

        string thingWithoutQueryString = indexOfQueryString > 0 ?
                uriString.Substring(0, indexOfQueryString) :
                uriString;

        // Example: "/artists/12345/albums" becomes "/artists/[id]/albums"; GUID-shaped segments
        // are replaced the same way.
        string thingWithoutGuids = Regex.Replace(thingWithoutQueryString, TerritoryRegex, Anonymisation);
        string thingWithoutCountry = Regex.Replace(thingWithoutGuids, TerritorySearch, TerritoryReplace, RegexOptions.IgnoreCase);
        return thingWithoutCountry;
    }
}
