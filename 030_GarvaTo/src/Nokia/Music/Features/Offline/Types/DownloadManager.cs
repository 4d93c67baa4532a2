namespace Nokia.Music.Features.Offline.Types
{
    /// <summary>
    /// A stored record tying an offline mix and a file name to a download id.
    /// </summary>
    public class DownloadManager
    {
        public int Id { get; set; }

        public string MixId { get; set; }

        public string DownloadId { get; set; }

        public string FileName { get; set; }
    }
}
