// Stand-in for the Facebook SDK's FacebookSdk (Xamarin.Facebook): initialisation state and app credentials only.
using Android.Content;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        public static bool IsInitialized { get; private set; }

        public static string ApplicationId { get; set; }

        public static string ClientToken { get; set; }

        public static void SdkInitialize(Context context)
        {
            IsInitialized = true;
        }
    }
}
