/*
 * Exposes a command that opens the music privacy policy through the injected TermsOfService. Both
 * dependencies arrive by property injection after construction.
 */
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    /// <summary>
    /// Handles updates to privacy statement.
    /// </summary>
    public class PrivacySettingsViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivacySettingsViewModel" /> class.
        /// </summary>
        public PrivacySettingsViewModel()
        {
            PrivacyStatementNavigateCommand = new DelegateCommand(OnPrivacyStatementNavigateCommand);
        }

        [Inject]
        public IPrivacySettings PrivacySettings { get; set; }

        [Inject]
        public ITermsOfService TermsOfService { private get; set; }

        public ICommand PrivacyStatementNavigateCommand { get; private set; }

        private void OnPrivacyStatementNavigateCommand()
        {
            // Relies on TermsOfService having been injected; the command itself is created in the
            // constructor, before injection happens.
            TermsOfService.LaunchMusicPrivacyPolicy();
        }
    }
}
