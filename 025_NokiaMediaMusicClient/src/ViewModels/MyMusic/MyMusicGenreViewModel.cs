/*
 * Backs a single-genre view. RefreshDataAndVerify looks up the genre named in MediaNavigation,
 * keeps it in Genre and copies its songs into Songs. The two play handlers start local playback of
 * that genre, then open the player page and record the play in history. Genre must have been set
 * by a successful refresh before either play handler runs.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    public class MyMusicGenreViewModel : MyMusicViewModelBase
    {
        public MyMusicGenreViewModel()
        {
            this.Songs = new OptimisedObservableCollection<ISong>();
        }

        public IGenre Genre { get; private set; }

        public OptimisedObservableCollection<ISong> Songs { get; private set; }

        protected override void OnPlaySongCollectionCommand()
        {
            // Playing the whole collection passes the flag true and index 0, while a single song
            // passes false and its own position.
            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Genre, this.Genre.Id, true, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(this.Genre, true, 0);
            }
        }

        protected override void OnPlaySongCommand(ISong song)
        {
            int index = this.Songs.IndexOf(song);
            // A song no longer in Songs, for example after OnSongDeleted removed it, gives -1 and
            // starts nothing.
            if (index < 0)
            {
                return;
            }

            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Genre, this.Genre.Id, false, index, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(this.Genre, false, index);
            }
        }

        protected override bool OnSongDeleted(ISong song)
        {
            return this.Songs.Remove(song);
        }

        protected override bool RefreshDataAndVerify()
        {
            // Returns false when there is no name or, below, no matching genre; Genre and Songs
            // then keep their previous contents.
            if (this.MediaNavigation.GenreName == null)
            {
                return false;
            }

            IGenre genre = this.MediaLibrary.FindGenreByMetadata(this.MediaNavigation.GenreName);
            if (genre != null)
            {
                this.Genre = genre;
                this.Songs.ReplaceWith(genre.Songs, int.MaxValue);
            }

            return genre != null;
        }
    }
}
