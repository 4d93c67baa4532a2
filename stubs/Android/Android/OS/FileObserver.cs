// Stand-in for android.os.FileObserver over System.IO.FileSystemWatcher.
using System.IO;

namespace Android.OS
{
    public abstract class FileObserver : Java.Lang.Object
    {
        private readonly string _path;
        private readonly FileObserverEvents _mask;
        private FileSystemWatcher _watcher;

        protected FileObserver(string path)
            : this(path, FileObserverEvents.AllEvents)
        {
        }

        protected FileObserver(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected FileObserver(string path, FileObserverEvents mask)
        {
            _path = path;
            _mask = mask;
        }

        public abstract void OnEvent(FileObserverEvents e, string path);

        public void StartWatching()
        {
            if (_watcher != null || !Directory.Exists(_path)) return;
            _watcher = new FileSystemWatcher(_path) { IncludeSubdirectories = false };
            _watcher.Created += (s, e) => Raise(FileObserverEvents.Create, e.Name);
            _watcher.Deleted += (s, e) => Raise(FileObserverEvents.Delete, e.Name);
            _watcher.Changed += (s, e) => Raise(FileObserverEvents.Modify, e.Name);
            _watcher.Renamed += (s, e) =>
            {
                Raise(FileObserverEvents.MovedFrom, e.OldName);
                Raise(FileObserverEvents.MovedTo, e.Name);
            };
            _watcher.EnableRaisingEvents = true;
        }

        private void Raise(FileObserverEvents e, string name)
        {
            if ((_mask & e) != 0) StandIn.Android.AndroidHost.RunGuarded(() => OnEvent(e, name));
        }

        public void StopWatching()
        {
            _watcher?.Dispose();
            _watcher = null;
        }
    }
}
