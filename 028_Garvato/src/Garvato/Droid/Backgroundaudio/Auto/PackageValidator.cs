using System;
using System.Linq;
using Android.Content;
using Android.OS;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio.Auto
{
    /// <summary>
    /// Lets the app itself, the system and the car and watch companions browse and play; any other
    /// caller is refused.
    /// </summary>
    public class PackageValidator : IPackageValidator
    {
        private const int SystemUid = 1000;

        private static readonly string[] AllowedPackages =
        {
            "com.google.android.projection.gearhead",
            "com.google.android.wearable.app",
            "com.google.android.autosimulator"
        };

        public bool IsCallerAllowed(Context context, string callingPackage, int callingUid)
        {
            if (callingUid == Process.MyUid() || callingUid == SystemUid)
            {
                return true;
            }

            if (callingPackage != null && (callingPackage == context.PackageName || AllowedPackages.Contains(callingPackage, StringComparer.Ordinal)))
            {
                return true;
            }

            Logger.Warning(this, "Caller {0} ({1}) is not allowed to browse", callingPackage, callingUid);
            return false;
        }
    }
}
