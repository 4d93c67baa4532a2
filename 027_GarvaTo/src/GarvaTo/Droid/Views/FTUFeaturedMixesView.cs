/*
 * Portrait activity that shows the featured mixes layout with the action bar's home button and up
 * indicator turned off.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using System.Linq.Expressions;
using GarvaTo.ViewModels;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features;
using Cirrious.CrossCore;
using GarvaTo.Droid.Extensions;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.V7.App;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Views
{
  [Activity(Label = "@string/C_FTUFeaturedMixesViewTitle", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.GarvaTo.NoUpIndicator")]
  public class FTUFeaturedMixesView : ViewBase
  {
    /// <summary>
    /// Overrides the base menu hook with nothing, so this screen adds no menu items of its own.
    /// </summary>
    protected override void OnInflateMenu(Android.Views.IMenu menu)
    {
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      SetContentView(Resource.Layout.FTUFeaturedMixesView);
      // Both calls come after SetContentView and match the theme without an up indicator, so the
      // action bar offers no way back through its home area.
      this.ActionBar.SetHomeButtonEnabled(false);
      this.ActionBar.SetDisplayHomeAsUpEnabled(false);
    }
  }
}
