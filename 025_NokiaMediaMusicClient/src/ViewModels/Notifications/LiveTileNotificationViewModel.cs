/*
 * Backs the live tile notification prompt. Callers set the navigation source to decide whether the
 * favourite-artist messages are turned on, and may set the artist name used in the message. The
 * Allow and Not now commands report the user's choice to the injected prompt settings.
 */
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.LiveTileNotification;
using Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Notifications
{
    public class LiveTileNotificationViewModel : MusicViewModelBase
    {
        private string _favourateArtistAddMessage;
        private bool _showFavourateArtistMessages;

        public LiveTileNotificationViewModel()
        {
            NotNowCommand = new DelegateCommand(this.OnNotNowCommand);
            AllowCommand = new DelegateCommand(this.OnAllowCommand);
        }

        /// <summary>
        /// Filled by injection; the private getter means only the two command handlers read it, and
        /// both need it set before they run.
        /// </summary>
        [Inject]
        public ILiveTileNotificationPromptSettings LiveTileNotificationPromptSettings { private get; set; }
        
        public ICommand AllowCommand { get; private set; }

        public string FavourateArtistAddMessage
        {
            get { return this._favourateArtistAddMessage; }
            set { this.SetProperty(ref this._favourateArtistAddMessage, value, "FavourateArtistAddMessage"); }
        }

        public ICommand NotNowCommand { get; private set; }

        public bool ShowFavourateArtistMessages
        {
            get { return this._showFavourateArtistMessages; }
            set { this.SetProperty(ref this._showFavourateArtistMessages, value, "ShowFavourateArtistMessages"); }
        }

        public void SetFavourateArtist(string artistName)
        {
            // The artist name is title-cased and then placed into the localized
            // FavouriteAddedMessage format string; the result reaches readers through SetProperty.
            this.FavourateArtistAddMessage = string.Format(Resource.FavouriteAddedMessage, artistName.ToTitleCase());
        }
        
        public void SetSource(LiveTileNavigationSourceEnum source)
        {
            // True only for FavouriteArtist; every other source sets it false.
            this.ShowFavourateArtistMessages = source == LiveTileNavigationSourceEnum.FavouriteArtist;
        }

        void OnAllowCommand()
        {
            // Forwards the user's acceptance of the prompt to the injected prompt settings.
            LiveTileNotificationPromptSettings.AllowLiveTileNotification();
        }

        void OnNotNowCommand()
        {
            // Forwards the user's rejection of the prompt to the injected prompt settings.
            LiveTileNotificationPromptSettings.RejectPrompt();
        }
    }
}
