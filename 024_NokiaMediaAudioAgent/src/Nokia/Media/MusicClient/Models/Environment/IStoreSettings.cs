namespace Nokia.Media.MusicClient.Models.Environment
{
    using System;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Private.Types.Config;

    /// <summary>
    /// Store-dependent settings; call Initialise before use.
    /// </summary>
    public interface IStoreSettings
    {
        /// <summary>
        /// Raised when the settings have changed because of a store change.
        /// </summary>
        event EventHandler StoreChanged;

        /// <summary>
        /// Offerings change with the store, so re-read them after StoreChanged.
        /// </summary>
        PremiumOfferings ClientOfferings { get; }

        MusicClientConfiguration Configuration { get; }

        FeatureConfiguration FeatureConfiguration { get; }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        void Initialise();
    }
}
