namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary> 
    /// Provides functionality for launching the browser to specific web pages; used here for various terms of service pages
    /// </summary>
    public interface ITermsOfService
    {
        /// <summary>
        /// Launches the browser into the given combined terms of service and privacy policy - i.e. terms of service for music
        /// and the privacy policy for Nokia itself
        /// </summary>
        void LaunchCombinedTermsAndPrivacyPolicy();
        
        /// <summary>
        /// Launches the given music privacy policy by launching the browser with the obtained url from the Resources files for
        /// the current locale.
        /// </summary>
        void LaunchMusicPrivacyPolicy();

        /// <summary>
        /// Launches the Nokia privacy policy
        /// </summary>
        void LaunchNokiaPrivacyPolicy();

        /// <summary>
        /// Launches the given service terms page by launching the browser with the obtained url from the Resources files for
        /// the current locale.
        /// </summary>
        void LaunchNokiaServiceTerms();
    }
}
