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
        // the user created (a catalogue mix is stored and looked up as a recommended-artist one), artist mixes
        // and "more like this" mixes.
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
