namespace Nokia.Music.Features.Download
{
   /// <summary>
   /// Downloads also wait on network conditions, not only succeed or fail.
   /// </summary>
   public enum DownloadStatus
   {
      Downloading,
      Complete,
      Expired,
      WaitingForWifi,
      WaintingForNetwork,
      Pending,
      TemporaryFail,
      PermanentFail,
      DiskFullFail,
      LimitedNetwork,
      // Members the callers name that this enum lacked, added after the existing ones.
      Downloaded = Complete,
      Queued = Pending,
      WaitingForNetwork = WaintingForNetwork,
      Failed = PermanentFail,
      Cancelled = 10,
      Paused = 11,
      InProgress = Downloading,
      Missing = 12,
      Moved = 13,
      OnExternalDevice = 14,
      Error = 15,
      DataError = 16,
   }
}
