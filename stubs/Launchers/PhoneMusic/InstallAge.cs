// The phone's record of how long ago the app was first used: PHONEMUSIC_INSTALLED_DAYS_AGO=N makes this run as on a
// phone where the app has been in use for N days (the app checks for a newer version only two days after its first
// use; it keeps that date in its settings, where this puts the earlier date before the app starts).
using System;
using System.IO.IsolatedStorage;

namespace PhoneMusic.Launcher
{
    public static class InstallAge
    {
        public const string Variable = "PHONEMUSIC_INSTALLED_DAYS_AGO";

        /// <summary>The key under which the app's UpdateManager keeps its first-use date.</summary>
        public const string FirstUseKey = "updateManager_FirstUseTimestamp";

        public static void Apply()
        {
            string text = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            double days;
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out days))
            {
                throw new FormatException(Variable + " must be a number of days, not '" + text + "'.");
            }

            var settings = IsolatedStorageSettings.ApplicationSettings;
            settings[FirstUseKey] = DateTime.UtcNow.AddDays(-days);
            settings.Save();
        }
    }
}
