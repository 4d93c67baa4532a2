namespace Nokia.Music.Features.Utilities.Threading
{
    #region Using Directives

    using System;
    using System.Reflection;
    using System.Threading;

    using Logging;

    #endregion

    /// <summary>
    /// A mutex factory for mutex creation.
    /// </summary>
    public static class MutexFactory
    {
        /// <summary>
        /// The _version number.
        /// </summary>
        private static string versionNumber;

        #region Public Properties

        /// <summary>
        /// Gets the version number.
        /// </summary>
        private static string VersionNumber
        {
            get
            {
                // The version is looked up only once and cached. This is not thread-safe, but two
                // racing threads compute the same value.
                return versionNumber ?? (versionNumber = TryGetVersionNumber());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The create mutex.
        /// </summary>
        /// <param name="initiallyOwned">
        /// The initially owned.
        /// </param>
        /// <param name="name">
        /// The mutex name.
        /// </param>
        /// <returns>
        /// A version specific mutex.
        /// </returns>
        public static Mutex Create(bool initiallyOwned, string name)
        {
            // Adding the version to the name means builds with different versions never share a
            // mutex, even for the same path.
            return new Mutex(initiallyOwned, name + VersionNumber);
        }

        /// <summary>
        /// The try get version number.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private static string TryGetVersionNumber()
        {
            try
            {
                return typeof(MutexFactory).GetTypeInfo().Assembly.GetName().Version.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warning("MutexFactory", "Couldn't get version number for mutex versioning: {0}", exception.Message);

                // Every build that falls back here shares this suffix, so such builds share their
                // mutexes.
                return "vUnknown";
            }
        }

        #endregion
    }
}
