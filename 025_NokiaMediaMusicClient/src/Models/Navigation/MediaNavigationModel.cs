/*
 * Remembers the names behind the last album, artist, genre or playlist opened in My Music, writing
 * each one to its own file under a state folder so a page can read it back after navigation. Each
 * NavigateTo call first sets the names it needs, which saves them at once, and then goes to the
 * matching page. The getters load lazily from the file and cache the result in a field.
 */
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.Threading;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public class MediaNavigationModel : IMediaNavigation
    {
        /// <summary>
        /// The trailing backslash lets the file constants below be built by plain concatenation,
        /// for example MyMusicState\album.
        /// </summary>
        private const string MyMusicStateFolder = "MyMusicState\\";

        private const string AlbumNameStateFilename = MyMusicStateFolder + "album";
        private const string ArtistNameStateFilename = MyMusicStateFolder + "artist";
        private const string GenreNameStateFilename = MyMusicStateFolder + "genre";
        private const string PlaylistNameStateFilename = MyMusicStateFolder + "playlist";

        private readonly ISerialiser _serialiser;

        private string _albumName;
        private string _artistName;
        private string _genreName;
        private string _playlistName;

        public MediaNavigationModel(ISerialiser serialiser)
        {
            _serialiser = serialiser;
            // The folder is created up front so the setters can write into it without checking
            // first.
            _serialiser.EnsureFolderExists(MyMusicStateFolder);
        }

        [Inject]
        public INavigationModel Navigation { get; set; }

        public string AlbumName
        {
            // The file is read only while the cached field is null, so a stored null name is read
            // from the file again on every get.
            get { return _albumName ?? (_albumName = _serialiser.Deserialize<string>(AlbumNameStateFilename)); }

            private set
            {
                _albumName = value;
                _serialiser.Serialise(AlbumNameStateFilename, _albumName);
            }
        }

        public string ArtistName
        {
            get { return _artistName ?? (_artistName = _serialiser.Deserialize<string>(ArtistNameStateFilename)); }

            private set
            {
                _artistName = value;
                _serialiser.Serialise(ArtistNameStateFilename, _artistName);
            }
        }

        public string GenreName
        {
            get { return _genreName ?? (_genreName = _serialiser.Deserialize<string>(GenreNameStateFilename)); }

            private set
            {
                _genreName = value;
                _serialiser.Serialise(GenreNameStateFilename, _genreName);
            }
        }

        public string PlaylistName
        {
            get { return _playlistName ?? (_playlistName = _serialiser.Deserialize<string>(PlaylistNameStateFilename)); }

            private set
            {
                _playlistName = value;
                _serialiser.Serialise(PlaylistNameStateFilename, _playlistName);
            }
        }

        public void NavigateTo(IAlbum album)
        {
            // The artist name is saved as well, so the album page has both names. album.Artist is
            // dereferenced here and must not be null.
            AlbumName = album.Name;
            ArtistName = album.Artist.Name;
            Navigation.NavigateTo("/Pages/MyMusic/MyMusicAlbum.xaml");
        }

        public void NavigateTo(IArtist artist)
        {
            ArtistName = artist.Name;
            Navigation.NavigateTo("/Pages/MyMusic/MyMusicArtist.xaml");
        }

        public void NavigateTo(IPlaylist playlist)
        {
            PlaylistName = playlist.Name;
            Navigation.NavigateTo("/Pages/MyMusic/MyMusicPlaylist.xaml");
        }

        public void NavigateTo(IGenre genre)
        {
            GenreName = genre.Name;
            Navigation.NavigateTo("/Pages/MyMusic/MyMusicGenre.xaml");
        }
    }
}
