/*
 * Plain data record linking a mix id to a download id and a file name.
 */
namespace GarvaTo.Features.Offline.Types
{
    public class DownloadManager
    {
        public int Id { get; set; }
        public string MixId { get; set; }
        public string DownloadId { get; set; }
        public string FileName { get; set; }
    }
}
