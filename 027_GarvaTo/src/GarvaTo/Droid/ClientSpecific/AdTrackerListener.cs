/*
 * Receives deep-link callbacks from the ad-tracking SDK, logs them, and forwards any non-empty
 * link to deep-link navigation.
 */
using Java.Lang;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using MobileAppTracking;
using System;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AdTrackerListener : Java.Lang.Object, IMATDeeplinkListener
    {
        private readonly IDeepLinkNavigation _navigation;

        public AdTrackerListener(IDeepLinkNavigation navigation)
        {
            _navigation = navigation;
        }

        public void DidFailDeeplink(string error)
        {
            Logger.Warning(this, "Deep link failed: {0}", error);
        }

        public void DidReceiveDeeplink(string deeplink)
        {
            Logger.Info(this, "Deep link received: {0}", deeplink);
            if (!string.IsNullOrEmpty(deeplink))
            {
                // The link must be absolute, since new Uri throws for a relative or malformed
                // string; the navigation task is not awaited.
                _navigation.HandleUriAsync(new Uri(deeplink, UriKind.Absolute));
            }
        }
    }
}
