// Stand-in for the MobileAppTracking SDK's MobileAppTracker: there is no attribution server here, so measured sessions
// and events are kept (and readable by a test) and a deferred deep link check reports none.
using System.Collections.Generic;
using Android.Content;

namespace MobileAppTracking
{
    public class MobileAppTracker : Java.Lang.Object
    {
        private static MobileAppTracker _instance;
        private readonly List<string> _measured = new List<string>();

        private MobileAppTracker()
        {
        }

        public static MobileAppTracker Instance
        {
            get { return _instance; }
        }

        public static MobileAppTracker Init(Context context, string advertiserId, string conversionKey)
        {
            return _instance ?? (_instance = new MobileAppTracker());
        }

        public string PackageName { get; set; }

        public IReadOnlyList<string> Measured
        {
            get { return _measured; }
        }

        public void MeasureSession()
        {
            _measured.Add("session");
        }

        public void MeasureEvent(string eventName)
        {
            _measured.Add(eventName);
        }

        public void CheckForDeferredDeeplink(IMATDeeplinkListener listener)
        {
            listener?.DidFailDeeplink("no deferred deeplink");
        }
    
        public string GoogleAdvertisingId { get; private set; }

        public void SetGoogleAdvertisingId(string adId, bool isLimitAdTrackingEnabled)
        {
            GoogleAdvertisingId = adId;
        }
    }
}
