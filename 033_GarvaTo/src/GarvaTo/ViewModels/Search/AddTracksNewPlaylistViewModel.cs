/*
 * Lets the user name a playlist, either to rename an existing one or to create a new one. Bundle
 * keys decide the mode: PLAYLIST_ID switches on edit mode and preloads the name, and
 * NEW_PLAYLIST_DATABASE_ID presets the id given to a created playlist. ValidEnteredPlaylistName
 * sets the error text and raises the save-permission event. SavePlaylist then renames or creates
 * the playlist and returns its id.
 */
using GarvaTo.ViewModels.Playlists;
using System;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Notifications;
using GarvaTo.Strings;
using System.Linq;
using System.Linq.Expressions;

namespace GarvaTo.ViewModels.Search
{
    public class AddTracksNewPlaylistViewModel : AddTracksBaseViewModel
    {
        public const string PlaylistId = "PLAYLIST_ID";
        public const string NewPlaylistDatabaseID = "NEW_PLAYLIST_DATABASE_ID";

        /// <summary>
        /// Any non-empty value puts the screen in edit mode; the constructor sets it to null.
        /// </summary>
        public string EditedPlaylistId { get; set; }

        /// <summary>
        /// Raised by ValidEnteredPlaylistName with true when the entered name is acceptable.
        /// </summary>
        public event Action<bool> OnSavePermissionChanged;

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        private string _errorText;
        public string ErrorText
        {
            get { return _errorText; }
            private set { _errorText = value; RaisePropertyChanged(() => ErrorText); }
        }

        public bool IsInEditMode { get { return !string.IsNullOrEmpty(EditedPlaylistId); } }

        public bool IsInCreateNewPlaylistMode { get { return !string.IsNullOrEmpty(_newPlaylistDatabaseId); } }

        public override Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get { return Features.UserHistory.Schema.NavigationPage.AddTracksToNewPlaylist; }
        }

        /// <summary>
        /// Starts as empty so IsInCreateNewPlaylistMode is false unless the bundle supplies an id.
        /// </summary>
        private string _newPlaylistDatabaseId = string.Empty;

        #region construct / initialize

        public AddTracksNewPlaylistViewModel(INotifications notifications, IPlaylister playlister)
            : base(notifications, playlister)
        {
            // Going through the Name setter also raises PropertyChanged during construction.
            Name = null;
            EditedPlaylistId = null;
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            string editedPlaylistId;
            // If the key is present but no playlist matches, edit mode is still on and Name stays
            // null.
            if (parameters.Data.TryGetValue(PlaylistId, out editedPlaylistId))
            {
                EditedPlaylistId = editedPlaylistId;
                var playlist = Playlister.Playlists.FirstOrDefault(x => x.DatabaseId == EditedPlaylistId);
                if (null != playlist)
                {
                    Name = playlist.Name;
                }
            }
			// The same local is reused for the second key; TryGetValue overwrites it, so the
			// edited id must already be copied into EditedPlaylistId.
			if (parameters.Data.TryGetValue(NewPlaylistDatabaseID, out editedPlaylistId))
            {
                _newPlaylistDatabaseId = editedPlaylistId;
            }
        }

        #endregion

        /// <summary>
        /// Edit mode wins when both keys were supplied. In edit mode it returns the existing id, or
        /// an empty string if the playlist is no longer in the collection. Otherwise it returns
        /// whatever CreatePlaylist returns.
        /// </summary>
        public string SavePlaylist()
        {
            var newPlaylistId = string.Empty;
            if (IsInEditMode)
            {
                var playlist = Playlister.Playlists.FirstOrDefault(x => x.DatabaseId == EditedPlaylistId);
                if (null != playlist)
                {
                    playlist.Name = Name;
                    Playlister.UpdatePlaylist(playlist);
                    newPlaylistId = playlist.DatabaseId;
                }
            }
            else
            {
				var playlist = new Playlist
					{
                        Name = Name
					};
	
				if (IsInCreateNewPlaylistMode)
				{
					// Only in create mode is the id preset; otherwise DatabaseId is left at
					// whatever Playlist sets by default.
					playlist.DatabaseId = _newPlaylistDatabaseId;
				}
				
                newPlaylistId = Playlister.CreatePlaylist(playlist);
            }
            return newPlaylistId;
        }

        public void ValidEnteredPlaylistName(string newName)
        {
            string newErrorText;
            // Only null or empty is rejected; a name of spaces passes. Example: "" raises the
            // event with false and sets the error text, while "Road" raises it with true and
            // clears ErrorText.
            if (String.IsNullOrEmpty(newName))
            {
                newErrorText = Translation.C_PremiumNamePlaylist;
            }
            else
            {
                newErrorText = null;
            }
            var validPlaylistName = String.IsNullOrEmpty(newErrorText);

            // Copying the event to a local before the null test avoids a race with a handler
            // unsubscribing between the test and the call. The event fires before ErrorText
            // changes.
            var handler = OnSavePermissionChanged;
            if (handler != null) { handler(validPlaylistName); }

            ErrorText = newErrorText;
        }

        public void NavigateToAddTracksChoosePlaylist()
        {
            var bundle = new MvxBundle();
            // The serialized tracks are passed on unchanged under the same key the base class
            // reads, so the choose-playlist screen receives the same list.
            bundle.Data.Add(TracksToAdd, TracksToAddSerialized);
            ShowViewModel<AddTracksChoosePlaylistViewModel>(bundle);
        }
    }
}
