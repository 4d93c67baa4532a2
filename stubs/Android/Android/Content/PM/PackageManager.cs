// Stand-in for android.content.pm.PackageManager: the app's own package (from its manifest); other apps are not installed.
using System.Collections.Generic;
using System.Linq;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != StandIn.Android.Manifest.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = StandIn.Android.Manifest.VersionName,
                VersionCode = StandIn.Android.Manifest.VersionCode,
                ApplicationInfo = new ApplicationInfo { PackageName = packageName, DataDir = StandIn.Android.AndroidHost.DataPath },
            };
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            return GetPackageInfo(packageName, flags).ApplicationInfo;
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != StandIn.Android.Manifest.PackageName) return null;
            var main = StandIn.Android.Manifest.MainLauncher;
            return main == null ? null : new Intent(Android.App.Application.Context, main);
        }

        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags)
        {
            var type = StandIn.Android.Manifest.Resolve<Android.App.ActivityAttribute>(intent);
            return type == null ? null : new ResolveInfo { ActivityInfo = new ActivityInfo { Name = StandIn.Android.Manifest.JavaNameOf(type), PackageName = StandIn.Android.Manifest.PackageName } };
        }

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var info = ResolveActivity(intent, flags);
            return info == null ? new List<ResolveInfo>() : new List<ResolveInfo> { info };
        }

        public bool HasSystemFeature(string name)
        {
            return name == "android.hardware.telephony" || name == "android.hardware.wifi";
        }

        public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags)
        {
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }
    }
}
