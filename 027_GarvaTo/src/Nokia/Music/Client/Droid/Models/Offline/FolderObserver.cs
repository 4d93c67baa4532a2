/*
 * Watches one folder through Android's FileObserver and raises FileCreated with the absolute path
 * whenever a new file appears in it.
 */
using System;
using System.IO;
using Android.OS;
using Android.Runtime;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    public class FolderObserver : FileObserver
    {
        private readonly string _path;

        public FolderObserver(string path, FileObserverEvents mask)
            : base(path, mask)
        {
            _path = path;
        }

        public FolderObserver(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<FileEventArgs> FileCreated;

        /// <summary>
        /// path arrives relative to the watched folder, so it is joined to the stored root; events
        /// with no name, or for files already gone, are ignored.
        /// </summary>
        public override void OnEvent(FileObserverEvents e, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                var file = new Java.IO.File(this._path + Java.IO.File.Separator + path);
                if (file.Exists() && e == FileObserverEvents.Create)
                {
                    OnFileCreated(new FileEventArgs(file.AbsolutePath));
                }
            }
        }

        protected void OnFileCreated(FileEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the check and the call
            // cannot lead to a call on null.
            var handler = FileCreated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
