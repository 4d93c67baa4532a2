namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// Where the music being played comes from. Discovery, Artist, Preview and PlayMe are the radio kinds
    /// (see MusicSourceTypeExtensions); the other members are the further source names the app's playback,
    /// sharing and analytics code tells apart. Every member has its own value.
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
        ArtistRadio = 7,
        ArtistTrackRadio = 8,
        Artist_Radio = 9,
        BackgroundRadioStation = 10,
        DeviceLibrary = 11,
        DynamicArtistOnly = 12,
        Dynamic_Playlist = 13,
        Editorial = 14,
        FullTrackRadio = 15,
        GarvaTo = 16,
        Happenings = 17,
        Local = 18,
        LocalContent = 19,
        LocalMedia = 20,
        LocalMusicStation = 21,
        Mix = 22,
        MusicCatalogStation = 23,
        MusicFolderStation = 24,
        MyGarvaTo = 25,
        OfflineMix = 26,
        On_Demand_Radio = 27,
        Playlist = 28,
        PreviewRadio = 29,
        PreviewRadioStation = 30,
        PreviewStation = 31,
        Queue = 32,
        Radio = 33,
        RadioParty = 34,
        RadioStation = 35,
        RadioTrack = 36,
        RadioTrackMix = 37,
        RadioTrackPreview = 38,
        Simple = 39,
        SingleTrack = 40,
    }
}
