// Stand-in for Google Play services' InstanceID: a registration token for this installation (no Google service here;
// the token is made from the package and a per-installation id kept in the app's data folder).
using System;
using System.IO;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        private static InstanceID _instance;

        private InstanceID()
        {
        }

        public static InstanceID GetInstance(Context context)
        {
            return _instance ?? (_instance = new InstanceID());
        }

        public string Id
        {
            get
            {
                var path = Path.Combine(StandIn.Android.AndroidHost.DataPath, "instance_id");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(StandIn.Android.AndroidHost.DataPath);
                    File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path).Trim();
            }
        }

        public string GetToken(string authorizedEntity, string scope, Bundle extras)
        {
            if (string.IsNullOrEmpty(authorizedEntity)) throw new Java.IO.IOException("INVALID_PARAMETERS");
            return "standin-" + scope + "-" + Id;
        }

        public void DeleteInstanceID()
        {
            var path = Path.Combine(StandIn.Android.AndroidHost.DataPath, "instance_id");
            if (File.Exists(path)) File.Delete(path);
        }
    }
}
