// Stand-in for android.media.session.MediaSession (only its Token is used, by the car media service).
namespace Android.Media.Session
{
    public class MediaSession : Java.Lang.Object
    {
        public sealed class Token : Java.Lang.Object
        {
        }
    }
}
