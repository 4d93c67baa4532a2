namespace Nokia.Music.Features.Playlists.Types
{
    /// <summary>
    /// A station in the play history, as the music database hands it out. StationId holds a
    /// serialised seed collection when IsSeeded is set, else a mix id.
    /// </summary>
    public class RecentMix
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ArtworkUri { get; set; }

        public string StationId { get; set; }

        public bool IsOffline { get; set; }

        public bool IsRemoved { get; set; }

        public bool IsSeeded { get; set; }

        public bool IsPlayMe { get; set; }

        public int LastPlayedTrackIndex { get; set; }
    }
}
