// Stand-in for Microsoft.Phone.BackgroundAudio.AudioTrack (a track given to the background audio player). Properties
// may be changed only between BeginEdit and EndEdit once the track is constructed, as on the phone.
using System;

namespace Microsoft.Phone.BackgroundAudio
{
    public class AudioTrack
    {
        private bool _editing = true;
        private Uri _source;
        private string _title;
        private string _artist;
        private string _album;
        private Uri _albumArt;
        private string _tag;
        private EnabledPlayerControls _playerControls;

        public AudioTrack()
        {
            _playerControls = EnabledPlayerControls.All;
        }

        public AudioTrack(Uri source, string title, string artist, string album, Uri albumArt)
            : this(source, title, artist, album, albumArt, null, EnabledPlayerControls.All)
        {
        }

        public AudioTrack(Uri source, string title, string artist, string album, Uri albumArt, string tag, EnabledPlayerControls enabledControls)
        {
            _source = source;
            _title = title;
            _artist = artist;
            _album = album;
            _albumArt = albumArt;
            _tag = tag;
            _playerControls = enabledControls;
            _editing = false;
        }

        public Uri Source
        {
            get { return _source; }
            set { Edit(); _source = value; }
        }

        public string Title
        {
            get { return _title; }
            set { Edit(); _title = value; }
        }

        public string Artist
        {
            get { return _artist; }
            set { Edit(); _artist = value; }
        }

        public string Album
        {
            get { return _album; }
            set { Edit(); _album = value; }
        }

        public Uri AlbumArt
        {
            get { return _albumArt; }
            set { Edit(); _albumArt = value; }
        }

        public string Tag
        {
            get { return _tag; }
            set { Edit(); _tag = value; }
        }

        public EnabledPlayerControls PlayerControls
        {
            get { return _playerControls; }
            set { Edit(); _playerControls = value; }
        }

        /// <summary>The length of the track; known once the player has loaded it.</summary>
        public TimeSpan Duration { get; internal set; }

        public void BeginEdit()
        {
            _editing = true;
        }

        public void EndEdit()
        {
            _editing = false;
        }

        private void Edit()
        {
            if (!_editing)
            {
                throw new InvalidOperationException("AudioTrack properties can only be changed between BeginEdit and EndEdit.");
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", _artist, _title);
        }
    }
}
