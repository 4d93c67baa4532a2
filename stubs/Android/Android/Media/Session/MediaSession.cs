// Stand-in for android.media.session.MediaSession (only its Token is used, by the car media service).
namespace Android.Media.Session
{
    public class MediaSession : Java.Lang.Object
    {
        private readonly Token _token = new Token();

        public Token SessionToken
        {
            get { return _token; }
        }

        public sealed class Token : Java.Lang.Object
        {
        }
    }
}
