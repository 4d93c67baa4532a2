/*
 * Listener for downloads. It supplies a predicate for selecting downloads related to a given one,
 * and recalculates progress and status over a list, with either part switchable off. It publishes
 * progress and status events and exposes an awaitable hook for when a download finishes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Nokia.Music.Features.Download
{
   public interface IDownloadingListener
   {
      event EventHandler<ProgressEventArgs> ProgressCalculated;
      event EventHandler<StatusEventArgs> StatusCalculated;
      System.Func<IDownload, bool> GetDownloadsPredicate(IDownload download);
      void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true);
      Task OnDownloadFinished(IDownload download);
   }
}
