using System;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// Tells what changed in the phone's music collection, and the song the change concerns.
    /// </summary>
    public class MediaLibraryEventArgs : EventArgs
    {
        public MediaLibraryEventArgs(MediaLibraryChangeKind changeKind, ISong song)
        {
            ChangeKind = changeKind;
            Song = song;
        }

        public MediaLibraryChangeKind ChangeKind { get; private set; }

        public ISong Song { get; private set; }
    }
}
