using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;

namespace Nokia.Media.MusicClient.ViewModels
{
    /// <summary>
    /// The about page: the app's version, the service terms and privacy policies, and support.
    /// </summary>
    public class AboutViewModel : MusicViewModelBase
    {
        public AboutViewModel()
        {
            ServiceTermsCommand = new DelegateCommand(() => TermsOfService.LaunchNokiaServiceTerms());
            PrivacyPolicyCommand = new DelegateCommand(() => TermsOfService.LaunchMusicPrivacyPolicy());
            SupportCommand = new DelegateCommand(OnSupportCommand);
        }

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        [Inject]
        public ITermsOfService TermsOfService { private get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        /// <summary>
        /// Gets the app's version as shown, e.g. "Version 4.2.0.1".
        /// </summary>
        public string Version
        {
            get { return VersionModel != null ? Translations.Resource.AboutVersionPrefix + " " + VersionModel.Version : null; }
        }

        public ICommand ServiceTermsCommand { get; private set; }

        public ICommand PrivacyPolicyCommand { get; private set; }

        public ICommand SupportCommand { get; private set; }

        private void OnSupportCommand()
        {
            var url = NokiaAccountSettings != null ? NokiaAccountSettings.SupportUrl : null;
            if (!string.IsNullOrEmpty(url))
            {
                PhoneTasks.LaunchWebBrowser(url);
            }
        }
    }
}
