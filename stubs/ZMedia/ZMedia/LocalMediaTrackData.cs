// Stand-in for the native component's ZMedia.LocalMediaTrackData (a song of the phone's collection, as a value).
namespace ZMedia
{
    public struct LocalMediaTrackData
    {
        public ulong SongId;
        public string Name;
        public string ArtistName;
        public ulong ArtistId;
        public string AlbumName;
        public ulong AlbumId;
        public string Artwork;
        public string TrackSource;
        public int Duration;
        public int PlayIndex;
        public bool IsProtected;
        public bool ParentalAdvisory;

        /// <summary>True when the song is no longer in the collection (the id names nothing).</summary>
        public bool Deleted;
    }
}
