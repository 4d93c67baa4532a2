namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// Where the music being played comes from. Discovery, Artist, Preview and PlayMe are the radio kinds
    /// (see MusicSourceTypeExtensions); the other members are the further source names the app's playback,
    /// sharing and analytics code tells apart. The phone app's parts name the four radio kinds by other names too
    /// (catalogue mix: Simple, Mix, RadioStation, Editorial, Playlist, Dynamic_Playlist, GarvaTo; artist mix:
    /// DynamicArtistOnly, MusicFolderStation, ArtistRadio, ArtistTrackRadio, Artist_Radio; PlayMe: Happenings, MyGarvaTo; preview:
    /// MusicCatalogStation), and the phone's own collection by six (Local, LocalMedia, LocalMusicStation, LocalContent,
    /// DeviceLibrary, SingleTrack): those names share the kind's value, as the stations' Type and the mixes' Type() are
    /// compared across them.
    /// </summary>
    public enum MusicSourceType
    {
        Unknown = 0,
        None = 1,
        Discovery = 2,
        Artist = 3,
        Preview = 4,
        PlayMe = 5,
        ArtistMix = 6,
        ArtistRadio = Artist,
        ArtistTrackRadio = Artist,
        Artist_Radio = Artist,
        BackgroundRadioStation = 10,
        DeviceLibrary = Local,
        DynamicArtistOnly = Artist,
        Dynamic_Playlist = Discovery,
        Editorial = Discovery,
        FullTrackRadio = 15,
        GarvaTo = Discovery,
        Happenings = PlayMe,
        Local = 18,
        LocalContent = Local,
        LocalMedia = Local,
        LocalMusicStation = Local,
        Mix = Discovery,
        MusicCatalogStation = Preview,
        MusicFolderStation = Artist,
        MyGarvaTo = PlayMe,
        OfflineMix = 26,
        On_Demand_Radio = 27,
        Playlist = Discovery,
        PreviewRadio = 29,
        PreviewRadioStation = 30,
        PreviewStation = 31,
        Queue = 32,
        Radio = 33,
        RadioParty = 34,
        RadioStation = Discovery,
        RadioTrack = 36,
        RadioTrackMix = 37,
        RadioTrackPreview = 38,
        Simple = Discovery,
        SingleTrack = Local,
    }
}
