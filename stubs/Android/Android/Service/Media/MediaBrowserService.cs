// Stand-in for android.service.media.MediaBrowserService (the car's media browser connects through the launcher's
// `car` commands: root, children, play from id).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media.Browse;
using Android.OS;

namespace Android.Service.Media
{
    public abstract class MediaBrowserService : Android.App.Service
    {
        public const string ServiceInterface = "android.media.browse.MediaBrowserService";

        public Android.Media.Session.MediaSession.Token SessionToken { get; set; }

        public abstract BrowserRoot OnGetRoot(string clientPackageName, int clientUid, Bundle rootHints);

        public abstract void OnLoadChildren(string parentId, Result result);

        public override IBinder OnBind(Intent intent)
        {
            return new Binder();
        }

        public void NotifyChildrenChanged(string parentId)
        {
        }

        public sealed class BrowserRoot : Java.Lang.Object
        {
            public BrowserRoot(string rootId, Bundle extras)
            {
                RootId = rootId;
                Extras = extras;
            }

            public string RootId { get; private set; }

            public Bundle Extras { get; private set; }
        }

        public class Result : Java.Lang.Object
        {
            public IList<MediaBrowser.MediaItem> Items { get; private set; }

            public bool Detached { get; private set; }

            public bool IsSent { get; private set; }

            public void Detach()
            {
                Detached = true;
            }

            public void SendResult(Java.Lang.Object result)
            {
                if (result is Android.Runtime.JavaList<MediaBrowser.MediaItem> list) Items = list;
                else if (result is StandIn.Android.JavaHolder holder) Items = holder.Instance as IList<MediaBrowser.MediaItem>;
                IsSent = true;
            }
        }
    }
}
