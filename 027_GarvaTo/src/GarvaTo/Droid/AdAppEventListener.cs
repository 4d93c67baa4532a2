using Android.Gms.Ads.DoubleClick;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid
{
    /// <summary>
    /// App events that an ad creative sends; they are logged.
    /// </summary>
    public class AdAppEventListener : Java.Lang.Object, IAppEventListener
    {
        public void OnAppEvent(string name, string info)
        {
            Logger.Info(this, "Ad app event {0}: {1}", name, info);
        }
    }
}
