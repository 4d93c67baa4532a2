namespace Nokia.Utilities.Threading
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Threading;
    using Nokia.Utilities.Logging;

    /// <summary>
    /// A wrapper to produce named mutexes suffixed with the assembly's version number to prevent conflicts between
    /// applications using different library versions.
    /// </summary>
    public static class MutexFactory
    {
        /// <summary>
        /// The version number string. This is initialised using reflection when the app first tries to build a mutex.
        /// </summary>
        private static string versionNumber;

        /// <summary>
        /// Gets the version number string to suffix on the end of mutex names.
        /// </summary>
        /// <remarks>Initialises lazily, using Reflection to get the version number of this assembly.</remarks>
        private static string VersionNumber
        {
            // The first non-null result is kept and never looked up again, and that includes
            // "vUnknown".
            get
            {
                // lazy initialisation using the Elvis operator to make this threadsafe - nb calling the method twice
                // doesn't really matter
                return versionNumber ?? (versionNumber = TryGetVersionNumber());
            }
        }

        /// <summary>
        /// Builds a named mutex with the version number suffixed.
        /// </summary>
        /// <param name="initiallyOwned">Whether the thread that creates the mutex initially owns it</param>
        /// <param name="name">The name to base the mutex name on</param>
        /// <returns>A new mutex</returns>
        public static Mutex Create(bool initiallyOwned, string name)
        {
            return new Mutex(initiallyOwned, name + VersionNumber);
        }

        /// <summary>
        /// Tries to get the version number of this assembly.
        /// If it fails returns "vUnknown"
        /// </summary>
        /// <returns>Version number, or "vUnknown"</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We can't let this kill the app - we still want to try creating a mutex")]
        private static string TryGetVersionNumber()
        {
            try
            {
                // The version is read from the assembly's full display name.
                return
                    new AssemblyName(
                        typeof(MutexFactory).Assembly.FullName
                    )
                        .Version.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warning(typeof(MutexFactory).Name, "Couldn't get version number for mutex versioning: {0}", ex.Message);
                // The fixed suffix lets mutex creation go ahead. Every build that hits this path
                // shares the same mutex name.
                return "vUnknown";
            }
        }
    }
}
