/*
 * Reports version strings: the running application's assembly version, parsed from its full name,
 * and this library's own version either as a Version or as a labelled string.
 */
using System;
using System.Reflection;
using System.Windows;

namespace Nokia.Analytics.Internal.Platform
{
    static class PlatformAssembly
    {
        /// <summary>
        /// Returns the App version string in form major.minor.build. E.g 0.1.105.22
        /// </summary>
        /// <returns></returns>
        public static string GetAppVersionString()
        {
            String returnString = String.Empty;

            Application application = Application.Current as Application;
            Type appType = application.GetType();
            Assembly appAssembly = appType.Assembly;
            string assemblyName = appAssembly.FullName;
            String assemblyVersion = assemblyName.Split(new char[] { '=' })[1];

            returnString = assemblyVersion.Split(new char[] { ',' })[0];

            return returnString;

        }  // GetAppVersionString()

        /// <summary>
        /// Returns the assembly Version
        /// </summary>
        /// <returns></returns>
        public static Version GetNokiaAnalyticsVersion()
        {
            AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

            return assemblyName.Version;
        }

        /// <summary>
        /// Returns the assembly version name
        /// </summary>
        /// <returns></returns>
        public static String GetNokiaAnalyticsVersionString()
        {
            return GetAssemblyVersionString(3);
        }

        /// <summary>
        /// Returns the assembly version name
        /// </summary>
        /// <returns></returns>
        private static String GetAssemblyVersionString(Int32 fieldCount)
        {
            String returnString = String.Empty;

            AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

            try
            {
                // Version.ToString throws when asked for more fields than the version defines; the
                // catch leaves the string empty so the fallback below is used.
                returnString = assemblyName.Version.ToString(fieldCount);
            }
            catch (Exception) { }

            if (String.IsNullOrEmpty(returnString))
            {
                returnString = "UNABLE_TO_RETRIEVE";
            }

            // The prefix is added to the fallback too, giving "Csharp UNABLE_TO_RETRIEVE".
            returnString = "Csharp " + returnString;

            return returnString;

        }  // GetAssemblyVersionString()
    }
}
