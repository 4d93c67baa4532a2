/*
 * Fragment for banner ads, built on the banner layout, that exposes two slots: a layout for rich
 * banners and an image view for static banners.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using Nokia.Music.Private.Types.Advertising;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Views
{
  [Register("garvato.droid.views.AdBannerFragment")]
  public class AdBannerFragment : AdFragmentBase
  {
    private readonly AdsListener _adListener;
    private RelativeLayout _richBannerHolder;
    private CacheImageView _staticBannerView;

    public AdBannerFragment() : base(Resource.Layout.AdBannerFragmentLayout)
    {
      _adListener = new AdsListener(AdType.Banner);
    }

    /// <summary>
    /// Resolved from View on first read and kept in the field, so it can only be read once the
    /// fragment's view exists.
    /// </summary>
    protected RelativeLayout RichBannerHolder
    {
      get { return _richBannerHolder ?? (_richBannerHolder = View.FindViewById<RelativeLayout>(Resource.Id.AdLayout)); }
    }

    internal CacheImageView StaticBannerAd
    {
      get { return _staticBannerView ?? (_staticBannerView = View.FindViewById<CacheImageView>(Resource.Id.fragStaticAdImageView)); }
    }
  }
}
