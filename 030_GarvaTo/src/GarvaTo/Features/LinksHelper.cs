using Nokia.Music.Types;
using System;
using System.Globalization;

namespace GarvaTo.Features
{
    public static class LinksHelper
    {
        public const string CrmSubDomain = "click.email.example";

        /// <summary>
        /// rawLink must contain placeholders {0} language, {1} region and {2} lowercase platform.
        /// </summary>
        public static string FormatSettingsLink(string rawLink, Platform platform)
        {
            // The UI culture name usually carries a region part, as in "en-GB"; a neutral name such as "en"
            // leaves the array with one element, and the region is then left empty.
            string[] cultureInfoDetails = CultureInfo.CurrentUICulture.Name.Split('-');
            string region = cultureInfoDetails.Length > 1 ? cultureInfoDetails[1] : string.Empty;
            return string.Format(rawLink, cultureInfoDetails[0], region, platform.ToString().ToLower());
        }
    }
}
