// Stand-in for android.content.ContextWrapper: hands every call to its base context.
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class ContextWrapper : Context
    {
        private Context _base;

        public ContextWrapper()
        {
        }

        public ContextWrapper(Context baseContext)
        {
            _base = baseContext;
        }

        public Context BaseContext
        {
            get { return _base; }
        }

        protected virtual void AttachBaseContext(Context @base)
        {
            _base = @base;
        }

        internal void AttachBase(Context @base)
        {
            AttachBaseContext(@base);
        }

        private Context Base
        {
            get
            {
                if (_base == null) throw new Java.Lang.IllegalStateException("base context not attached (" + GetType().Name + " used before the system created it)");
                return _base;
            }
        }

        public override Context ApplicationContext { get { return Base.ApplicationContext; } }
        public override Resources Resources { get { return Base.Resources; } }
        public override AssetManager Assets { get { return Base.Assets; } }
        public override string PackageName { get { return Base.PackageName; } }
        public override PackageManager PackageManager { get { return Base.PackageManager; } }
        public override ContentResolver ContentResolver { get { return Base.ContentResolver; } }
        public override Java.IO.File FilesDir { get { return Base.FilesDir; } }
        public override Java.IO.File CacheDir { get { return Base.CacheDir; } }
        public override Java.IO.File ExternalCacheDir { get { return Base.ExternalCacheDir; } }
        public override ApplicationInfo ApplicationInfo { get { return Base.ApplicationInfo; } }
        public override Resources.Theme Theme { get { return Base.Theme; } }
        public override Java.IO.File GetExternalFilesDir(string type) { return Base.GetExternalFilesDir(type); }
        public override Java.IO.File GetDir(string name, FileCreationMode mode) { return Base.GetDir(name, mode); }
        public override Java.IO.File GetDatabasePath(string name) { return Base.GetDatabasePath(name); }
        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return Base.GetSharedPreferences(name, mode); }
        public override Java.Lang.Object GetSystemService(string name) { return StandIn.Android.AndroidHost.GetSystemService(this, name); }
        public override void StartActivity(Intent intent) { StandIn.Android.AndroidHost.Current.StartActivity(this, intent, null, -1); }
        public override void StartActivity(Intent intent, Bundle options) { StandIn.Android.AndroidHost.Current.StartActivity(this, intent, options, -1); }
        public override ComponentName StartService(Intent service) { return StandIn.Android.AndroidHost.Current.StartService(this, service); }
        public override bool StopService(Intent service) { return StandIn.Android.AndroidHost.Current.StopService(service); }
        public override bool BindService(Intent service, IServiceConnection conn, Bind flags) { return StandIn.Android.AndroidHost.Current.BindService(this, service, conn, flags); }
        public override void UnbindService(IServiceConnection conn) { StandIn.Android.AndroidHost.Current.UnbindService(conn); }
        public override void SendBroadcast(Intent intent) { StandIn.Android.AndroidHost.Current.SendBroadcast(this, intent); }
        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { return StandIn.Android.AndroidHost.Current.RegisterReceiver(this, receiver, filter); }
        public override void UnregisterReceiver(BroadcastReceiver receiver) { StandIn.Android.AndroidHost.Current.UnregisterReceiver(receiver); }
        public override Stream OpenFileInput(string name) { return Base.OpenFileInput(name); }
        public override Stream OpenFileOutput(string name, FileCreationMode mode) { return Base.OpenFileOutput(name, mode); }
        public override bool DeleteFile(string name) { return Base.DeleteFile(name); }
    }
}
