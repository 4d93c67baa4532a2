namespace Nokia.Media.MusicClient.Models.Premium
{
    /// <summary>
    /// Decides between high and standard audio quality from the user's settings for each network
    /// type.
    /// </summary>
    public interface IAudioQualityManager
    {
        bool AllowHighQualityOverCellular { get; set; }
        bool AllowHighQualityOverWiFi { get; set; }
        /// <summary>
        /// Read-only, because whether the device itself allows Wi-Fi high quality is not a user
        /// setting.
        /// </summary>
        bool AllowHighQualityOverWifiForDevice { get; }
        bool UseHighQuality { get; }

        /// <summary>
        /// The result arrives through a callback rather than as a return value.
        /// </summary>
        void DetermineAudioQuality(System.Action<bool> onAudioQualityDetermined);
        void ReinitialiseSettings();
        /// <summary>
        /// Persists the settings changed on this interface.
        /// </summary>
        void SaveSettings();
    }

    /// <summary>
    /// Premium entitlement checks; each result is delivered through a callback.
    /// </summary>
    public interface IPremiumConcurrencyManager
    {
        /// <summary>
        /// Determines if a user is able to play back HQ music.
        /// </summary>
        void CheckHqStatus(System.Action<bool> resultAction);

        /// <summary>
        /// Determines if the user can view lyrics.
        /// </summary>
        /// <param name="resultAction">The callback for determining status; returns <c>True</c> if lyrics can be viewed, otherwise <c>False</c>.</param>
        void CheckLyricsStatus(System.Action<bool> resultAction);

        /// <summary>
        /// Determines if the user has reached their max allotted offline.
        /// </summary>
        void CheckOfflineLimitStatus(int offlineCount, System.Action<bool> resultAction);

        /// <summary>
        /// Determines if the user can skip.
        /// </summary>
        void CheckSkipLimitStatus(System.Action<bool> resultAction);
    }

    /// <summary>
    /// Tells the user when a premium limit has been hit.
    /// </summary>
    public interface IPremiumLimitsMessager
    {
        /// <summary>
        /// Displays a toast or dialogue when a user attempts to play more stations
        /// than they are allotted.
        /// </summary>
        void ShowStationLimitReached();
    }
}
