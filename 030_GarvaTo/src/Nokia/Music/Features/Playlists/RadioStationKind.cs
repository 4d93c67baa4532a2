namespace Nokia.Music.Features.Playlists
{
    /// <summary>
    /// Kinds of radio station.
    /// </summary>
    public enum RadioStationKind
    {
        Mix,
        Create,
        PlayMe,
    }
}
