// Stand-in for Google Play services' AdvertisingIdClient: the stand-in device's advertising id (kept in the app's data folder)
// with limited ad tracking off.
using System;
using System.IO;
using Android.Content;

namespace Android.Gms.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static Info GetAdvertisingIdInfo(Context context)
        {
            if (StandIn.Android.AndroidHost.IsUiThread) throw new Java.Lang.IllegalStateException("Calling this from your main thread can lead to deadlock");
            var path = Path.Combine(StandIn.Android.AndroidHost.DataPath, "advertising_id");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(StandIn.Android.AndroidHost.DataPath);
                File.WriteAllText(path, Guid.NewGuid().ToString());
            }
            return new Info(File.ReadAllText(path).Trim(), false);
        }

        public sealed class Info : Java.Lang.Object
        {
            public Info(string id, bool isLimitAdTrackingEnabled)
            {
                Id = id;
                IsLimitAdTrackingEnabled = isLimitAdTrackingEnabled;
            }

            public string Id { get; private set; }

            public bool IsLimitAdTrackingEnabled { get; private set; }
        }
    }
}
