using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.SoftwareUpdate
{
    /// <summary>
    /// This Interface will expose the functionality required by the application
    /// to initialise this engine and also check for the app updates on the server
    /// </summary>
    public interface IUpdateEngine : Nokia.Music.Features.Utilities.IInitialisable
    {
        /// <summary>
        /// This function will allow the call to configure the settings
        /// before checking for the app updates on the server.
        /// <remarks>
        /// *  The configure function can be used at any time to change the configuration - e.g. overriding endpoint URI
        /// for config file
        /// *  It should be noted that if this method is called within internals of the engine then the engine will
        /// get re-initialised with the new configuration settings.
        /// *  The initialisation settings will take place on a background thread - so do not expect the refreshed
        /// initialisation settings to be available instantly (the <see cref="IUpdateEngine.IsInitialised"/> property
        /// will return false until this process is complete)
        /// </remarks>
        /// </summary>
        /// <param name="firstTimeUseTimestampInUtc">The time when app first used, in UTC format</param>
        /// <param name="currentClientVersion">Current application version from user device</param>
        void Configure(DateTime? firstTimeUseTimestampInUtc, string currentClientVersion);

        /// <summary>
        /// Checks for the app update. If the update is available, the <see cref="IUpdateEngine.UpdateAvailable"/> event will be triggered
        /// with info about the update.
        /// </summary>
        Task CheckUpdateAsync();

        /// <summary>
        /// Event to fire when there is an update available for the application
        /// </summary>
        event Action<UpdateResponse> UpdateAvailable;

        /// <summary>
        /// Checks whether the engine is initialised
        /// </summary>
        bool IsInitialised { get; }
    }

    /// <summary>
    /// The type of update for the application
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// No update
        /// </summary>
        None,

        /// <summary>
        /// User is prompted to update the application
        /// </summary>
        Optional,

        /// <summary>
        /// User is not allowed to continue using the application until they update
        /// </summary>
        Mandatory
    }
}
