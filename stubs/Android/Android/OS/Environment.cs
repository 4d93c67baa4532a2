// Stand-in for android.os.Environment: external storage is a folder of the stand-in device.
namespace Android.OS
{
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string DirectoryMusic = "Music";
        public const string DirectoryDownloads = "Download";

        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(StandIn.Android.AndroidHost.ExternalStoragePath); }
        }

        public static string ExternalStorageState
        {
            get { return MediaMounted; }
        }

        public static Java.IO.File DataDirectory
        {
            get { return new Java.IO.File(StandIn.Android.AndroidHost.DataPath); }
        }

        public static bool IsExternalStorageRemovable
        {
            get { return false; }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(StandIn.Android.AndroidHost.ExternalStoragePath, type));
        }
    }
}
