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
            // The UI culture name needs a region part, as in "en-GB"; a neutral name such as "en"
            // leaves the array with one element, and the index [1] below then throws.
            string[] cultureInfoDetails = CultureInfo.CurrentUICulture.Name.Split('-');
            return string.Format(rawLink, cultureInfoDetails[0], cultureInfoDetails[1], platform.ToString().ToLower());
        }
    }
}
