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

        // The tablet app's kinds (appended): catalogue mixes under their several names, stations
        // the user created, artist mixes, recommended-artist mixes, and "more like this" mixes.
        GarvaTo = Mix,
        CatalogueRadio = Mix,
        Standard = Mix,
        Free = Mix,
        Mixstation = Mix,
        CreatedRadio = Create,
        Createstation = Create,
        CustomRadio = Create,
        Artist = 10,
        ArtistStation = Artist,
        RecommendedArtist = 11,
        More = 12,
    }
}
