// Stand-in support: the application-level base context (resources, assets, files, preferences, package manager).
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace StandIn.Android
{
    public sealed class ContextImpl : Context
    {
        private static readonly Dictionary<string, SharedPreferencesFile> Preferences = new Dictionary<string, SharedPreferencesFile>();
        private static Resources _resources;
        private static AssetManager _assets;
        private static PackageManager _packageManager;
        private static ContentResolver _contentResolver;
        private readonly Context _application;

        public ContextImpl(Context application)
        {
            _application = application;
        }

        public override Context ApplicationContext { get { return _application; } }

        public override Resources Resources { get { return _resources ?? (_resources = new Resources(AndroidHost.Resources)); } }

        public override AssetManager Assets { get { return _assets ?? (_assets = new AssetManager()); } }

        public override string PackageName { get { return Manifest.PackageName; } }

        public override PackageManager PackageManager { get { return _packageManager ?? (_packageManager = new PackageManager()); } }

        public override ContentResolver ContentResolver { get { return _contentResolver ?? (_contentResolver = new ContentResolver(this)); } }

        public override Java.IO.File FilesDir { get { return Dir("files"); } }

        public override Java.IO.File CacheDir { get { return Dir("cache"); } }

        public override Java.IO.File ExternalCacheDir { get { return ExternalDir("cache"); } }

        public override ApplicationInfo ApplicationInfo { get { return new ApplicationInfo { PackageName = PackageName, DataDir = AndroidHost.DataPath }; } }

        public override Resources.Theme Theme { get { return Resources.NewTheme(); } }

        public override Java.IO.File GetExternalFilesDir(string type)
        {
            return ExternalDir(type == null ? "files" : Path.Combine("files", type));
        }

        public override Java.IO.File GetDir(string name, FileCreationMode mode)
        {
            return Dir("app_" + name);
        }

        public override Java.IO.File GetDatabasePath(string name)
        {
            Dir("databases");
            return new Java.IO.File(Path.Combine(AndroidHost.DataPath, "databases", name));
        }

        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name, out var preferences))
                {
                    preferences = new SharedPreferencesFile(Path.Combine(AndroidHost.DataPath, "shared_prefs", name + ".xml"));
                    Preferences[name] = preferences;
                }
                return preferences;
            }
        }

        /// <summary>Forgets loaded preference files (a test starting a fresh app).</summary>
        public static void Reset()
        {
            lock (Preferences)
            {
                Preferences.Clear();
            }
            _resources = null;
        }

        public override Java.Lang.Object GetSystemService(string name) { return AndroidHost.GetSystemService(this, name); }
        public override void StartActivity(Intent intent) { AndroidHost.Current.StartActivity(this, intent, null, -1); }
        public override void StartActivity(Intent intent, Bundle options) { AndroidHost.Current.StartActivity(this, intent, options, -1); }
        public override ComponentName StartService(Intent service) { return AndroidHost.Current.StartService(this, service); }
        public override bool StopService(Intent service) { return AndroidHost.Current.StopService(service); }
        public override bool BindService(Intent service, IServiceConnection conn, Bind flags) { return AndroidHost.Current.BindService(this, service, conn, flags); }
        public override void UnbindService(IServiceConnection conn) { AndroidHost.Current.UnbindService(conn); }
        public override void SendBroadcast(Intent intent) { AndroidHost.Current.SendBroadcast(this, intent); }
        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { return AndroidHost.Current.RegisterReceiver(this, receiver, filter); }
        public override void UnregisterReceiver(BroadcastReceiver receiver) { AndroidHost.Current.UnregisterReceiver(receiver); }

        public override Stream OpenFileInput(string name)
        {
            var path = Path.Combine(FilesDir.Path, name);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(path);
            return File.OpenRead(path);
        }

        public override Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            var path = Path.Combine(FilesDir.Path, name);
            return (mode & FileCreationMode.Append) != 0 ? new FileStream(path, FileMode.Append) : File.Create(path);
        }

        public override bool DeleteFile(string name)
        {
            var path = Path.Combine(FilesDir.Path, name);
            if (!File.Exists(path)) return false;
            File.Delete(path);
            return true;
        }

        private static Java.IO.File Dir(string name)
        {
            var path = Path.Combine(AndroidHost.DataPath, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        private static Java.IO.File ExternalDir(string name)
        {
            var path = Path.Combine(AndroidHost.ExternalStoragePath, "Android", "data", Manifest.PackageName, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }
}
