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
      LimitedNetwork
   }
}
