/*
 * Backs the page that lists one album's songs from the local library. On each validation it finds
 * the album from the artist and album names held by media navigation, then copies the album's
 * songs into a bound observable list. Playing the whole album or one song starts local playback,
 * opens the player page and records the play. When playback does not start, the library is
 * refreshed and the view is checked again, leaving the album pages if the album is gone.
 */
namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    using System;
    using System.Collections.Generic;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.MusicClient.Models.Library;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Utilities.Phone.Input;

    public class MyMusicAlbumViewModel : MyMusicViewModelBase
    {
        public MyMusicAlbumViewModel()
        {
            this.Songs = new OptimisedObservableCollection<ISong>();
        }

        public IAlbum Album { get; private set; }

        public string Title
        {
            get
            {
                // A single space, not null, is shown while no album is loaded.
                return this.Album != null ? this.Album.Name : " ";
            }
        }

        public OptimisedObservableCollection<ISong> Songs { get; private set; }

        protected override void OnPlaySongCollectionCommand()
        {
            if (this.Album != null)
            {
                if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Album, this.Album.Id))
                {
                    this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                    this.PlayHistory.WriteRecentPlay(this.Album);
                    return;
                }
            }

            this.ValidateView();
        }

        protected override void OnPlaySongCommand(ISong song)
        {
            if (this.Album != null)
            {
                // The song's position in the bound list is the track index that playback starts
                // from; a song not in the list gives -1 and goes straight to validation.
                var index = this.Songs.IndexOf(song);
                if (index >= 0)
                {
                    if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Album, this.Album.Id, false, index))
                    {
                        this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                        this.PlayHistory.WriteRecentPlay(this.Album, false, index);
                        return;
                    }
                }
            }

            this.ValidateView();
        }

        protected override bool RefreshDataAndVerify()
        {
            // Both names are needed for the lookup, so a missing one fails verification without
            // touching the library.
            if (this.MediaNavigation.ArtistName == null || this.MediaNavigation.AlbumName == null)
            {
                return false;
            }

            var album = this.MediaLibrary.FindAlbumByMetadata(
                this.MediaNavigation.ArtistName, this.MediaNavigation.AlbumName);

            if (album != null)
            {
                this.Album = album;
                this.Songs.ReplaceWith(album.Songs);
            }

            // When the album is gone and the page behind is an artist page whose artist has also
            // left the library, that back entry is removed so going back does not land on an empty
            // artist page.
            if (album == null && this.Navigation.CanGoBack &&
                this.Navigation.MostRecentPage == "/Pages/MyMusic/MyMusicArtist.xaml" &&
                this.MediaLibrary.FindArtistByMetaData(this.MediaNavigation.ArtistName) == null)
            {
                this.Navigation.RemoveBackEntry();
            }

            return album != null;
        }

        protected override bool OnSongDeleted(ISong song)
        {
            // Returning true tells the base class the list absorbed the deletion; false makes it
            // reload and re-validate the whole view.
            return this.Songs.Remove(song);
        }

        private void ValidateView()
        {
            this.MediaLibrary.Refresh();
            if (!this.RefreshDataAndVerify())
            {
                // On failure the back stack is trimmed to the My Music page through the UI
                // dispatcher; on success an empty property name tells bindings that every property
                // may have changed.
                this.ApplicationDispatcher.UiDispatch(
                    () => this.Navigation.RemoveBackEntryUntil("/Pages/MyMusic/MyMusic.xaml", "/Pages/MyMusic/MyMusic.xaml"));
            }
            else
            {
                this.RaisePropertyChanged(string.Empty);
            }
        }
    }
}
