/*
 * Shows a medium-rectangle ad in an overlay. After the view is created, it pads the layout by the
 * status bar height. When GarvaToAdsEnabled is false, it also creates and loads an ad into the
 * layout found through OverlayHolder.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using Nokia.Music.Private.Types.Advertising;

using GarvaTo.Droid.Extensions;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.UserHistory.Schema;
using Cirrious.CrossCore;
using GarvaTo.Droid.Helpers;

namespace GarvaTo.Droid.Views
{
  public class AdOverlayFragment : AdFragmentBase
  {
    private readonly AdsListener _adListener;
    private RelativeLayout _overlayHolder;

    public AdOverlayFragment() : base(Resource.Layout.AdOverlayFragmentLayout)
    {
      _adListener = new AdsListener(AdType.OverlayView);
    }

    /// <summary>
    /// Left empty, so the base class's request resolution and view model loading do not run for
    /// this fragment.
    /// </summary>
    protected override void OnCreateFragment(Bundle savedInstanceState)
    {
    }


    internal RelativeLayout OverlayHolder
    {
      get { return _overlayHolder ?? (_overlayHolder = View.FindViewById<RelativeLayout>(Resource.Id.AdLayout)); }
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
      base.OnViewCreated(view, savedInstanceState);

      // The status bar height is passed as padding so the content is not drawn beneath the status
      // bar.
      view.FindViewById<LinearLayout>(Resource.Id.fragAdLayout).AdjustPaddingForTranslucence(Activity.Window, ControlsHelper.GetStatusBarHeight(Activity.ApplicationContext), 0);

      // The ad is created only on this branch; otherwise the holder stays empty.
      if (!GarvaToAdsEnabled)
      {
        this.CreateAndLoadAd(OverlayHolder, _adListener, AdSize.MediumRectangle);
      }
    }
  }
}
