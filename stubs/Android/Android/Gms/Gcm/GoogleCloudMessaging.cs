// Stand-in for Google Play services' GoogleCloudMessaging.
namespace Android.Gms.Gcm
{
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public const string InstanceIdScope = "GCM";
    }
}
