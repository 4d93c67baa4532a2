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
        // Standard, looked up as RecommendedArtist), stations the user created (stored as CreatedRadio,
        // looked up as CatalogueRadio), artist mixes (seeded by artist names, as created ones), and
        // "more like this" mixes.
        GarvaTo = Mix,
        CatalogueRadio = Create,
        Standard = Mix,
        Free = Mix,
        Mixstation = Mix,
        RecommendedArtist = Mix,
        CreatedRadio = Create,
        Createstation = Create,
        CustomRadio = Create,
        Artist = Create,
        ArtistStation = Artist,
        More = 12,
    }
}
