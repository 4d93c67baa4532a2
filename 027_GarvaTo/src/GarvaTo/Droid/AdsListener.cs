using Android.Gms.Ads;
using Cirrious.CrossCore;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Reports what happens to a network ad of one kind: a shown ad counts as an impression, an
    /// opened one as a click.
    /// </summary>
    public class AdsListener : AdListener
    {
        private readonly AdType _adType;
        private IAdAnalyticsCollector _collector;

        public AdsListener(AdType adType)
        {
            _adType = adType;
        }

        private IAdAnalyticsCollector Collector
        {
            get { return _collector ?? (_collector = Mvx.Resolve<IAdAnalyticsCollector>()); }
        }

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            Collector.Impression(_adType);
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            Logger.Info(this, "{0} ad not loaded, error {1}", _adType, errorCode);
        }

        public override void OnAdOpened()
        {
            base.OnAdOpened();
            Collector.Click(_adType, null);
        }
    }
}
