/*
 * Activity shown after a failed purchase. It inflates its layout and, if a TryAgainButton exists,
 * finishes on tap so the previous screen returns. NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GarvaTo.ViewModels.Payments;
using GarvaTo.Droid.Views;
using System;

namespace GarvaTo.Droid
{
  /// <summary>
  /// Displays the purchase failed message. A click returns the user to the previous view.
  /// </summary>
  [Activity(
  Label = "Failed", 
  ScreenOrientation = ScreenOrientation.Portrait,
  NoHistory = true)]
  public class PurchaseFailedView : ViewBase
  {
    /// <summary>
    /// Casts the bound DataContext, which throws InvalidCastException if another view model type is
    /// bound.
    /// </summary>
    public PurchaseFailedViewModel PaymentCompletedViewModel { get { return (PurchaseFailedViewModel)this.DataContext; } }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      this.SetContentView(Resource.Layout.PurchaseFailedView);

      var tryAgainButton = FindViewById<TextView>(Resource.Id.TryAgainButton);
      if (tryAgainButton != null)
      {
        tryAgainButton.Click += (object sender, EventArgs e) => 
        {
          this.Finish();
        };
      }
    }
  }

}
