/*
 * Backs a single-playlist view. RefreshDataAndVerify resolves the playlist named in
 * MediaNavigation into Playlist, and the play handlers start local playback of it. Only when
 * playback starts do they open the player page and write the recent-play entry. Unlike the genre
 * view, it keeps no copy of the songs and reads Playlist.Songs directly.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Library;

namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    public class MyMusicPlaylistViewModel : MyMusicViewModelBase
    {
        /// <summary>
        /// Constant false; nothing in this class changes it.
        /// </summary>
        public bool CanDelete
        {
            get { return false; }
        }

        public IPlaylist Playlist { get; private set; }

        protected override void OnPlaySongCollectionCommand()
        {
            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Playlist, this.Playlist.Id, true, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(this.Playlist, true, 0);
            }
        }

        protected override void OnPlaySongCommand(ISong song)
        {
            // The start index is the song's position in Playlist.Songs; a song not found there
            // gives -1 and plays nothing.
            int index = this.Playlist.Songs.IndexOf(song);
            if (index < 0)
            {
                return;
            }

            // Passes false with the song's index, where the play-all handler passes true and 0.
            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Playlist, this.Playlist.Id, false, index, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(this.Playlist, false, index);
            }
        }

        /// <summary>
        /// Returns false when no name is set or no playlist matches; Playlist is then left
        /// unchanged.
        /// </summary>
        protected override bool RefreshDataAndVerify()
        {
            if (this.MediaNavigation.PlaylistName == null)
            {
                return false;
            }

            IPlaylist playlist = this.MediaLibrary.FindPlaylistByMetaData(this.MediaNavigation.PlaylistName);
            if (playlist != null)
            {
                this.Playlist = playlist;
            }

            return playlist != null;
        }
    }
}
