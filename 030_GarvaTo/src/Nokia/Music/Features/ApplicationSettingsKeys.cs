using System.Linq;

namespace Nokia.Music.Features
{
    /// <summary>
    /// The known settings keys and the type of object they represent.
    /// Widgets and views may use these keys to read the relevant information
    /// from the application settings store.
    /// </summary>
    public class ApplicationSettingsKeys
    {
        /// <summary>
        /// Whether we have agreed to the data charges agreement.
        /// this is stored seperately from user settings as we may be unable to read user
        /// settings before signing in if the user is running the app for the first time.
        /// This setting is used to prevent validating the uses data charges setting.
        /// </summary>
        public const string AgreedDataCharges = "AgreedDataChargesKey";

        /// <summary>
        /// The privacy and terms version the user has accepted
        /// </summary>
        public const string AcceptedTermsPrivacyVersion = "AcceptedTermsPrivacyVersionKey";

        /// <summary>
        /// A flag stating whether the user is happy to use the GarvaTo APIs for transmitting
        /// location information (which requires the GarvaTo APIs to also have an active Internet
        /// connection).
        /// The value is of type {@string bool}.
        /// </summary>
        public const string AllowUsageData = "AllowUsageDataKey";

        /// <summary>
        /// The version number the user does not want to be prompted to update
        /// </summary>
        public const string DontPromptForUpdateOnVersion = "DontPromptForUpdateOnVersion";

        /// <summary>
        /// A string representing the culture id where the language has been overridden by the user
        /// </summary>
        public const string LanguageOverrideSelection = "LanguageOverrideSelectionKey";

        /// <summary>
        /// A flag stating whether has been shown the thumbs up message or not.
        /// The value is of type {@string bool}.
        /// </summary>
        public const string SeenThumbsUpMessage = "SeenThumbsUpMessageKey";

        /// <summary>
        /// A flag stating whether has been shown the thumbs down message or not.
        /// The value is of type {@string bool}.
        /// </summary>
        public const string SeenThumbsDownMessage = "SeenThumbsDownMessageKey";

        /// <summary>
        /// A flag stating whether has been shown the play me first time use or not.
        /// The value is of type {@string bool}.
        /// </summary>
        public const string SeenPlayMeFtu = "SeenPlayMeFtuKey";

        /// <summary>
        /// A flag stating whether the user would like to use their current location.
        /// The value is of type {@string bool}.
        /// </summary>
        public const string UseMyLocation = "UseMyLocationKey";

        /// <summary>
        /// A flag stating if the user has been through the FTU
        /// </summary>
        public const string BeenThroughFTU = "BeenThroughFTU";

        /// <summary>
        /// A flag stating if the user has been set a taste profile
        /// </summary>
        public const string HasTasteProfile = "HasTasteProfile";

        /// <summary>
        /// A flag stating if the user has sign-ed out most recently
        /// </summary>
        public const string HasSignedOut = "HasSignedOut";

    }

}
