/*
 * Builds a publisher banner ad inside a holder view supplied by a subclass and forwards the
 * fragment's resume and pause calls to it. A subclass calls CreateAndLoadAd once its holder
 * exists. After the first successful call, the request field blocks any repeat, so each fragment
 * instance builds one ad.
 */
using Android.Gms.Ads;
using Android.Gms.Ads.DoubleClick;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarvaTo.Droid.Views;

namespace GarvaTo.Droid
{
    public abstract class AdFragmentBase : FragmentBase
    {
        private readonly AdAppEventListener _adAppEventListener;
        /// <summary>
        /// Set only on the first successful CreateAndLoadAd, and used as the guard against building
        /// a second ad view.
        /// </summary>
        private PublisherAdRequest _currentAdRequest;
        private PublisherAdView _adView;
        private ViewGroup _adHolder;

        protected AdFragmentBase(int layoutResId)
            : base(layoutResId)
        {
            _adAppEventListener = new AdAppEventListener();
        }

        /// <summary>
        /// True while the app's own adverts are shown on this device; the ad network's are used
        /// otherwise.
        /// </summary>
        protected bool GarvaToAdsEnabled
        {
            get { return Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.Advertising.IAdvertisingController>().IsAdvertisingEnabledForThisDevice; }
        }

        public override void OnResume()
        {
            base.OnResume();
            // The null check is needed because the ad view exists only after CreateAndLoadAd has
            // run.
            _adView?.Resume();
        }

        public override void OnPause()
        {
            base.OnPause();
            _adView?.Pause();
        }

        protected void CreateAndLoadAd(ViewGroup holder, AdsListener listener, AdSize adSize)
        {
            if ((holder == null) || (_currentAdRequest != null))
            {
                return;
            }

            _adHolder = holder;
            // These params centre the ad only when the holder is a RelativeLayout.
            var lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            lp.AddRule(LayoutRules.CenterInParent);
            _adView = new PublisherAdView(Context);
            _adView.LayoutParameters = lp;
            _adView.AdUnitId = "YOUR_AD_UNIT_ID";
            _adView.SetAdSizes(adSize);
            _adView.AdListener = listener;
            _adView.AppEventListener = _adAppEventListener;
            _currentAdRequest = new PublisherAdRequest.Builder().AddTestDevice(AdRequest.DeviceIdEmulator).Build();

            // Drops any existing children so that the ad becomes the holder's only view.
            holder.RemoveAllViews();
            Dispatcher.ToUi(() =>
                {
                    _adView.LoadAd(_currentAdRequest);
                    holder.AddView(_adView);
                });
        }
    }
}
