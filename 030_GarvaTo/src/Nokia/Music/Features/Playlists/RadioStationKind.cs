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

        // The tablet app's kinds (appended): catalogue mixes under their several names (stored as
        // Standard, looked up as RecommendedArtist), stations the user created, artist mixes, and
        // "more like this" mixes.
        GarvaTo = Mix,
        CatalogueRadio = Mix,
        Standard = Mix,
        Free = Mix,
        Mixstation = Mix,
        RecommendedArtist = Mix,
        CreatedRadio = Create,
        Createstation = Create,
        CustomRadio = Create,
        Artist = 10,
        ArtistStation = Artist,
        More = 12,
    }
}
