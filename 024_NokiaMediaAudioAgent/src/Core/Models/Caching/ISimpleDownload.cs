/*
 * Downloads one web resource to a local path and reports success as a bool.
 */
namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    using System;
    using System.Threading.Tasks;

    public interface ISimpleDownload
    {
        Task<bool> DownloadItem(Uri webResource, string localPath);
    }
}
