/*
 * Holds page and tab names as string constants, so every use shares one spelling. The private
 * constructor stops the class from being instantiated.
 */
namespace GarvaTo.Features
{
    public class PageNavigationConstants
    {
        public const string PageSeedArtists = "Seed Artists";
        public const string PageFtuFeaturedMixes = "FTU Featured Mixes";
        public const string PageFtuPlayMe = "FTU Play Me";
        public const string PagePrivacyTerms = "Privacy Terms";
        public const string PageHome = "Home";
        public const string PagePlayer = "Player";
        public const string PageCreateAMix = "Create a Mix";
        public const string PageOfflineMixesHelp = "Offline Mixes Help";
        public const string PageOfflineMixes = "Offline Mixes";
        public const string PageMixesHome = "Mixes Home";
        public const string PageSettingsAbout = "About";
        public const string PageSettingsNps = "NPS";
        public const string PageMandatoryUpgrade = "Mandatory Upgrade";
        public const string PageMixGroupDrilldown = "Mix Group Drilldown";
        public const string PageMixes = "Mixes";

        /// <summary>
        /// Tab names are kept apart from page names and follow the same readable wording.
        /// </summary>
        public const string TabMixCategories = "Mix Categories";
        public const string TabFeaturedMixes = "Featured Mixes";
        public const string TabMixGenres = "Mix Genres";

        private PageNavigationConstants()
        {
        }
    }
}
