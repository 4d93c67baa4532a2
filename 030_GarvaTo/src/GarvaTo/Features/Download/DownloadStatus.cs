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
    AlreadyOfflined // This track is deemed "Already Offlined".
  }
}
