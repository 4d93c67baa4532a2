// Stand-in for the Facebook SDK's AccessToken (no one is signed in to Facebook on the stand-in device).
namespace Xamarin.Facebook
{
    public class AccessToken : Java.Lang.Object
    {
        public static AccessToken CurrentAccessToken { get; set; }

        public string Token { get; set; }

        public string UserId { get; set; }
    }
}
