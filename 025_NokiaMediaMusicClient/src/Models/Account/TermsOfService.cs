/*
 * Opens legal and privacy pages by handing a fixed web address to the injected phone-task
 * service's browser launcher. The four launch methods differ only in the address they pass, and
 * the class keeps no state beyond that injected service.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    using System;
    using Nokia.Utilities.Phone.Tasks;

    public class TermsOfService : ITermsOfService
    {
        private readonly IPhoneTasks _phoneTasks;

        /// <summary>
        /// Rejects a null service up front so that the launch methods can call it without checking.
        /// </summary>
        public TermsOfService(IPhoneTasks phoneTasks)
        {
            if (phoneTasks == null)
            {
                throw new ArgumentNullException("phoneTasks");
            }

            this._phoneTasks = phoneTasks;
        }

        public void LaunchCombinedTermsAndPrivacyPolicy()
        {
            _phoneTasks.LaunchWebBrowser("http://www.vendor.example/about/privacy/m");
        }

        public void LaunchMusicPrivacyPolicy()
        {
            _phoneTasks.LaunchWebBrowser("http://www.vendor.example/privacy-music");
        }

        public void LaunchNokiaPrivacyPolicy()
        {
            _phoneTasks.LaunchWebBrowser("http://www.vendor.example/mmo-privacypolicy");
        }

        public void LaunchNokiaServiceTerms()
        {
            _phoneTasks.LaunchWebBrowser("http://www.vendor.example/mmo-serviceterms");
        }
    }
}
