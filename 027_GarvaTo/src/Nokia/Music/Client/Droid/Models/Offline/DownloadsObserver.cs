/*
 * Watches a download's file and raises CalculateProgress, tagged with the download id, each time
 * the file is modified. Consumers subscribe to the event and must start watching through
 * FileObserver, as the platform base class requires.
 */
using System;
using System.Collections.Concurrent;
using Android.Database;
using Android.OS;
using Java.IO;
using File = System.IO.File;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    internal class DownloadsObserver : FileObserver
    {
        private readonly long _id;

        /// <summary>
        /// Handle constructor used by the Xamarin runtime; _id stays 0 here.
        /// </summary>
        public DownloadsObserver(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public DownloadsObserver(long id, string path, FileObserverEvents mask) : base(path, mask)
        {
            _id = id;
        }

        public event EventHandler<DownloadEventArgs> CalculateProgress;

        /// <summary>
        /// Only Modify events with a non-empty path raise the event, whatever other events the mask
        /// includes.
        /// </summary>
        public override void OnEvent(FileObserverEvents e, string path)
        {
            if (!string.IsNullOrEmpty(path) && e == FileObserverEvents.Modify)
            {
                OnCalculateProgress(new DownloadEventArgs(_id));
            }
        }

        protected void OnCalculateProgress(DownloadEventArgs e)
        {
            if (this.CalculateProgress != null)
            {
                this.CalculateProgress(this, e);
            }
        }
    }
}
