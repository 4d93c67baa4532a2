// Stand-in for android.content.Context: the members the app calls, handed on to the stand-in host (StandIn.Android).
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";
        public const string AudioService = "audio";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string SearchService = "search";
        public const string SensorService = "sensor";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";
        public const string WifiService = "wifi";
        public const string WindowService = "window";
        public const string AccountService = "account";
        public const string UiModeService = "uimode";
        public const string AppwidgetService = "appwidget";

        public abstract Context ApplicationContext { get; }

        public abstract Resources Resources { get; }

        public abstract AssetManager Assets { get; }

        public abstract string PackageName { get; }

        public abstract PackageManager PackageManager { get; }

        public abstract ContentResolver ContentResolver { get; }

        public abstract Java.IO.File FilesDir { get; }

        public abstract Java.IO.File CacheDir { get; }

        public abstract Java.IO.File ExternalCacheDir { get; }

        public abstract ApplicationInfo ApplicationInfo { get; }

        public abstract Resources.Theme Theme { get; }

        public abstract Java.IO.File GetExternalFilesDir(string type);

        public abstract Java.IO.File GetDir(string name, FileCreationMode mode);

        public abstract Java.IO.File GetDatabasePath(string name);

        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);

        public abstract Java.Lang.Object GetSystemService(string name);

        public abstract void StartActivity(Intent intent);

        public abstract void StartActivity(Intent intent, Bundle options);

        public void StartActivity(Type activityType)
        {
            StartActivity(new Intent(this, activityType));
        }

        public abstract ComponentName StartService(Intent service);

        public abstract bool StopService(Intent service);

        public abstract bool BindService(Intent service, IServiceConnection conn, Bind flags);

        public abstract void UnbindService(IServiceConnection conn);

        public abstract void SendBroadcast(Intent intent);

        public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);

        public abstract void UnregisterReceiver(BroadcastReceiver receiver);

        public abstract Stream OpenFileInput(string name);

        public abstract Stream OpenFileOutput(string name, FileCreationMode mode);

        public abstract bool DeleteFile(string name);

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public Java.Lang.ICharSequence GetText(int resId)
        {
            return Resources.GetText(resId);
        }

        public string GetTextFormatted(int resId)
        {
            return Resources.GetString(resId);
        }

        public Res.TypedArray ObtainStyledAttributes(Util.IAttributeSet set, int[] attrs)
        {
            return new Res.TypedArray(Resources, set, attrs);
        }

        public Res.TypedArray ObtainStyledAttributes(Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            return new Res.TypedArray(Resources, set, attrs);
        }

        public Res.TypedArray ObtainStyledAttributes(int resid, int[] attrs)
        {
            return new Res.TypedArray(Resources, null, attrs);
        }

        public Res.TypedArray ObtainStyledAttributes(int[] attrs)
        {
            return new Res.TypedArray(Resources, null, attrs);
        }

        public virtual void SetTheme(int resId)
        {
        }
    }
}
