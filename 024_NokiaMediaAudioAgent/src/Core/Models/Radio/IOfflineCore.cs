namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    using System;
    using Nokia.Music.Types;

    /// <summary>
    /// Looks up stations stored for offline use.
    /// </summary>
    public interface IOfflineCore
    {
        /// <summary>
        /// Raised when the stored offline station changes.
        /// </summary>
        event EventHandler<Mix> StationChanged;

        /// <summary>
        /// The out value holds the stored instance only when the method returns true.
        /// </summary>
        bool Exists(Mix mix, out Mix offlineInstance);

        bool Exists(Mix mix);

        /// <summary>
        /// Returns Mix station instance if complete, null otherwise.
        /// </summary>
        /// <param name="mix">Station to get, must have an Id, and offline set.</param>
        /// <returns>The offline instance or null if not present.</returns>
        Mix GetStation(Mix mix);

        /// <summary>
        /// Returns Mix instance with Tag containing offline expiry date, if complete, null otherwise.
        /// </summary>
        /// <param name="mix">Station to get, must have an Id, and offline set.</param>
        /// <returns>The offline instance if complete, null otherwise.</returns>
        Tuple<Mix, DateTime> GetStationAndExpiry(Mix mix);
    }
}
