/*
 * Creates named mutexes whose names end with the assembly version, so builds with different
 * versions use separate mutexes even for the same resource.
 */
using System;
using System.Reflection;
using System.Threading;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Utilities.Threading
{
    public static class MutexFactory
    {
        public static Mutex Create(bool initiallyOwned, string name)
        {
            return new Mutex(initiallyOwned, name + VersionNumber);
        }

        /// <summary>
        /// The version is looked up on first use and then cached; "vUnknown" is cached in the same
        /// way when the lookup fails.
        /// </summary>
        private static string VersionNumber { get { return versionNumber ?? (versionNumber = TryGetVersionNumber()); } }
        private static string versionNumber;

        private static string TryGetVersionNumber()
        {
            try
            {
                return typeof(MutexFactory).GetTypeInfo().Assembly.GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warning("MutexFactory", "Couldn't get version number for mutex versioning: {0}", ex.Message);
                return "vUnknown";
            }
        }
    }
}
