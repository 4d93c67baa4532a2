// Stand-in for Google Play services' PublisherAdView: there is no ad server here, so a load reports "no fill" to the
// listener (on the UI queue), as the SDK does when no ad is available.
using System;
using Android.Content;
using Android.Util;

namespace Android.Gms.Ads.DoubleClick
{
    public class PublisherAdView : Android.Widget.FrameLayout
    {
        public PublisherAdView(Context context) : base(context) { }
        public PublisherAdView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public IAppEventListener AppEventListener { get; set; }

        public AdSize[] AdSizes { get; private set; }

        public void SetAdSizes(params AdSize[] adSizes)
        {
            AdSizes = adSizes;
        }

        public void LoadAd(PublisherAdRequest request)
        {
            if (string.IsNullOrEmpty(AdUnitId)) throw new Java.Lang.IllegalStateException("The ad unit ID must be set on PublisherAdView before loadAd is called.");
            StandIn.Android.UiQueue.Post(() => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill), TimeSpan.Zero, this);
        }

        public void Pause() { }

        public void Resume() { }

        public void Destroy() { }
    }
}
