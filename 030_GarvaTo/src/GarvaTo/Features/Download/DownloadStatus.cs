namespace GarvaTo.Features.Download
{
  public enum DownloadStatus
  {
    /// <summary>
    /// Zero, so a new download starts as None.
    /// </summary>
    None = 0,
    Downloading,
    Downloaded,
    Complete,
    Expired,
    WaitingForWifi,
    WaintingForNetwork,
    Pending,
    TemporaryFail,
    /// <summary>
    /// Do not reorder these values, because code may compare or store them by their numbers.
    /// </summary>
    PermanentFail, // Don't retry - some permanent failures mean the download will never be possible, they shouldn't be retried (including disk space failures)
    DiskFullFail,  // Don't retry
    LimitedNetwork,
    AlreadyOfflined, // This track is deemed "Already Offlined".
    PermanentDownloadFailure = PermanentFail,
    PermanentDownloadFailureUnsupported = TemporaryFail,
    // Members the callers name that this enum lacked, added after the existing ones.
    ActionRequired = 13,
    AddFailed = 14,
    Added = 15,
    AlbumQueued = 16,
    AwaitingActionToStop = 17,
    Completed = Complete,
    CurrentlyNotAvailableForDownload = 18,
    DownloadAvailable = 19,
    DownloadAvailableOnDevice = 20,
    DownloadFinished = 21,
    DownloadInErrorState = 22,
    // A download that failed (the rows set these when the service refused it, the download manager when it gave up):
    // the "download failed" dialog with retry and delete, the retry icon.
    Error = PermanentFail,
    Failed = PermanentFail,
    FailedCannotResume = 25,
    FailedToQueue = 26,
    FailedToQueueNotAvailable = 27,
    FailedToQueueQuotaExceeded = 28,
    FailedToQueueTimeOut = 29,
    FailedWithUserContent = 30,
    InProgress = Downloading,
    Inactive = 31,
    IsFollowing = 32,
    IsProcessing = 33,
    IsQueued = 34,
    LocationReceived = 35,
    NoMedia = 36,
    NotDownloaded = 37,
    Offline = 38,
    Paused = 39,
    PausedFailed = 40,
    PendingDownload = 41,
    PendingOffline = 42,
    Populated = 43,
    Queing = 44,
    Queued = Pending,
    Ready = 45,
    Refresh = 46,
    Unavailable = 47,
    Unknown = None,
    WaitingForNetwork = WaintingForNetwork,
    WaitingToRetry = 48
  }
}
