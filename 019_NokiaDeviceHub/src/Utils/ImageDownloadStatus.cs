/*
 * Counts bitmap images whose downloads are in progress and raises DownloadCountChanged whenever an
 * image enters or leaves that set. TrackDownload attaches one progress handler per image; the
 * handler adds the sender on a progress report below 100 and removes it at 100, then detaches
 * itself. IsDownloading is derived from the set's size, so each notification reports whether any
 * download remains. Reset empties the set without raising the event or detaching handlers.
 */
using System;
using System.Collections.Generic;
using Nokia.DeviceHub.Common;
using System.Windows.Media.Imaging;

namespace Nokia.DeviceHub.Utils
{
    public class ImageDownloadStatus : IImageDownloadStatus
    {
        #region Events

        public event DownloadCountEventHandler DownloadCountChanged;

        #endregion

        #region Properties

        public bool IsDownloading
        {
            get
            {
                return downloadingObjects.Count > 0;
            }
        }

        #endregion

        #region Methods

        public void Reset()
        {
            downloadingObjects.Clear();
        }

        /// <summary>
        /// Track the status of download for a bitmap image.
        /// </summary>
        /// <param name="image"></param>
        public void TrackDownload(BitmapImage image)
        {
            EventHandler<DownloadProgressEventArgs> progressHandler = null;

            // The Contains checks keep each sender listed once, so repeated progress reports for
            // the same image raise the event only when it starts or finishes.
            progressHandler = (object sender, DownloadProgressEventArgs e) =>
            {
                if (e.Progress == 100)
                {
                    // download is complete, disable tracking
                    image.DownloadProgress -= progressHandler;
                    // An image that reports 100 without an earlier partial report was never added,
                    // so no event is raised for it.
                    if (downloadingObjects.Contains(sender))
                    {
                        downloadingObjects.Remove(sender);
                        NotifyDownloadCountChanged();
                    }
                }
                else
                {
                    // download in progress
                    // if the object wasn't downloading until now, send notification that a new 
                    // download has started.
                    if (!downloadingObjects.Contains(sender))
                    {
                        downloadingObjects.Add(sender);
                        NotifyDownloadCountChanged();
                    }
                }
            };
            
            image.DownloadProgress += progressHandler;
        }

        #endregion

        #region Helpers

        private void NotifyDownloadCountChanged()
        {
            if (DownloadCountChanged != null)
            {
                DownloadCountChanged(this, new DownloadCountChangedEventArgs(this.IsDownloading));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the senders of progress events that have started but not yet reached 100.
        /// </summary>
        List<object> downloadingObjects = new List<object>();

        #endregion
    }
}
