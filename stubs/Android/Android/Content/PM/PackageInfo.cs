// Stand-in for android.content.pm.PackageInfo.
namespace Android.Content.PM
{
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }

        public ApplicationInfo ApplicationInfo { get; set; }

        public long FirstInstallTime { get; set; }

        public long LastUpdateTime { get; set; }
    }
}
