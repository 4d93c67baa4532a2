namespace Nokia.Music.Types
{
    public enum UserEventAction
    {
        Unknown = 0,
        /// <summary>
        /// Only Unknown is numbered. Complete is 1 and each later member is one more, so Timing is
        /// 24. Inserting a member mid-list shifts every later number, so add new actions at the
        /// end.
        /// </summary>
        Complete,
        SkipPrev,
        SkipNext,
        Start,
        Stop,
        Like,
        Unlike,
        Dislike,
        Undislike,
        NavigateTo,
        Share,
        PlaySession,
        Buy,
        Create,
        Impression,
        Favourite,
        Unfavourite,
        Try,
        Download,
        Pin,
        StartUp,
        Snapshot,
        Feedback,
        Timing,
        // Members the callers name that this enum lacked, added after the existing ones.
        None = 25,
        Play = 26,
        View = 27,
        Navigation = 28,
        Nav = 29,
        Load = 30,
        Exit = 31,
        Delete = 32,
        Save = 33,
        Preview = 34,
        Random = 35,
        Shuffle = 36,
        Thumb = 37,
        SmartSkip = 38,
        SessionStart = 39,
        MixDownloaded = 40,
        TransferComplete = 41,
        NpsSubmit = 42,
        DataSessionSnapshot = 43,
        WebLike = 44,
        WebDislike = 45,
        WebUnlike = 46,
        WebUndislike = 47,
        AddToPlaylist = 48,
        AppNotificationsClicked = 49,
        AppStart = 50,
        Click = 51,
        CompletePartnerDisplay = 52,
        DataDirect = 53,
        DownTimeError = 54,
        End = 55,
        EndBoundarySkip = 56,
        FreebieTracksAvailable = 57,
        MonetizationFtu = 58,
        MusicSearch = 59,
        NPSSatisfaction = 60,
        NavigationAuxiliary = 61,
        Pause = 62,
        PlayEnded = 63,
        PlaySearch = 64,
        PlaySongResumeFullTrack = 65,
        PlaySongResumePreview = 66,
        PlayStarted = 67,
        PlaybackProgress = 68,
        Search = 69,
        Seek = 70,
        SignOut = 71,
        Skip = 72,
        Stalled = 73,
        StartBoundarySkip = 74,
        Startup = 75,
        Submit = 76,
        UserBan = 77,
        UserFavDisable = 78,
        UserFavEnable = 79,
        UserFollow = 80,
        UserSkip = 81,
        ViewMixPanel = 82,
        ViewSearch = 83
    }

    public enum UserEventActivity
    {
        /// <summary>
        /// None of the other activities are requested.
        /// </summary>
        None = 0,

        /// <summary>
        /// The device is idle.
        /// </summary>
        Idle = 1,

        /// <summary>
        /// The user is moving at a speed that qualifies as a run.
        /// </summary>
        Running = 2,

        /// <summary>
        /// The device is stationary (has zero velocity).
        /// </summary>
        Stationary = 3,

        /// <summary>
        /// The user is moving at a speed that qualifies as a walk.
        /// </summary>
        Walking = 4,

        /// <summary>
        /// The user has changed orientation while stationary or moving.
        /// </summary>
        Tilting = 5,

        /// <summary>
        /// The user's velocity is faster than a walking velocity.
        /// </summary>
        Moving = 6,

        /// <summary>
        /// The user is moving as a passenger in a vehicle, such as an automobile or bus.
        /// </summary>
        MovingInVehicle = 7,

        /// <summary>
        /// The user is moving under their own power, such as by walking or running.
        /// </summary>
        MovingOnFoot = 8,

        /// <summary>
        /// The user is riding a bicycle.
        /// </summary>
        MovingOnBicycle = 9,

        /// <summary>
        /// The device is detecting user activity that does not fit into any other activity.
        /// </summary>
        Other = 10,
        // Members the callers name that this enum lacked, added after the existing ones.
        Cycling = MovingOnBicycle,
        Driving = MovingInVehicle,
    }

    /// <summary>
    /// Numbering differs from ClientType, where WindowsPhone8 is 2, and from
    /// NotificationClientType, where it is 0.
    /// </summary>
    public enum UserEventClientType
    {
        Unknown = 0,
        WindowsPhone8 = 1,
        Windows8 = 2,
        Windows8Tablet = 3,
        Web = 4,
        NG = 5,
        Android = 6,
        iOS = 7,
        OSX = 8,
        Linux = 9,
        Other = 10,
        // Members the callers name that this enum lacked, added after the existing ones.
        Phone = 11,
        AndroidHandset = 12,
        GarvaToAndroidBAP = 13,
        AmazonMp3 = 14,
        WindowsMarketplace = 15,
        WindowsMarketplaceTest = 16,
        AndroidMobile = 17,
        HeroApp = 18,
        Mixr = 19,
        // Members the callers name that this enum lacked, added after the existing ones.
        BackgroundAgent = 20,
        DroidBackgroundAudio = 21,
    }

    public enum UserEventInitiator
    {
        Unknown = 0,
        User,
        Client,
        // Members the callers name that this enum lacked, added after the existing ones.
        App = 3,
        System = 4,
        Application = 5,
        Native = 6
    }

    /// <summary>
    /// Implicit numbering makes Track 1 and Artist 16, so add new targets after Artist to keep
    /// existing numbers.
    /// </summary>
    public enum UserEventTarget
    {
        Unknown = 0,
        Track,
        Mix,
        Create,
        PlayMe,
        SharedCreate,
        SharedPlayMe,
        Product,
        App,
        SkipTrackOffline,
        SkipTrackOnline,
        Startup,
        PlaybackMixOffline,
        PlaybackMixOnline,
        Ad,
        AdClose,
        Artist,
        // Members the callers name that this enum lacked, added after the existing ones.
        DisplayAd = 17,
        MixShared = 18,
        OfflinePlayback = 19,
        OnlinePlayback = 20,
        OfflineSkip = 21,
        OnlineSkip = 22,
        ItemSkippedInOffline = 23,
        ItemSkippedInStreaming = 24,
        ItemSkippedInOfflineSessionManual = 25,
        ItemSkippedInStreamingSessionManual = 26,
        StartAppResume = 27,
        Advertisement = 28,
        AppNotification = 29,
        Application = 30,
        Location = 31,
        NotSpecified = 32,
        OfflinePlayerSkip = 33,
        OnlinePlayerSkip = 34,
        PartnerDisplay = 35,
        PlayerTrackStart = 36,
        PlayerTrackStartOffline = 37,
        PlaylistFullTrack = 38,
        PlaylistInternalSong = 39,
        PlaylistMixOffline = 40,
        PlaylistMixStreaming = 41,
        PlaylistTrack = 42,
        StreamingTrack = 43,
        URL = 44
    }

    public enum UserEventVisibility
    {
        /// <summary>
        /// Private is 0, so an event is Private unless visibility is set.
        /// </summary>
        Private = 0,
        Public = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        Anonymous = 2,
        Opt_Out_Obfuscate = 3,
        Anon = 4,
        Full = 5,
        None = 6,
        PrivateAndAggregate = 7
    }
}
