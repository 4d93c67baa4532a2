/*
 * Represents one download job. Its Id, retry count, status, source Uri, download path, destination
 * path and progress are all settable. It also has operations to move the file through
 * IFileOperations and to save or remove its record through IMusicDataContext.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.RadioData;

namespace Nokia.Music.Features.Download
{
   public interface IDownload
   {
      long Id { get; set; }
      int RetryCount { get; set; }
      DownloadStatus DownloadStatus { get; set; }
      string DestinationPath { get; set; }
      double Progress { get; set; }
      Uri Uri { get; set; }
      string DownloadPath { get; set; }

      Task MoveFileAsync(IFileOperations fileOperations);
      void SaveToDatabase(IMusicDataContext context);
      void RemoveFromDatabase(IMusicDataContext context);
   }
}
