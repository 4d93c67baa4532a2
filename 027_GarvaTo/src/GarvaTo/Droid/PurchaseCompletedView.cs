/*
 * Activity shown after a completed purchase. It inflates its layout and, if that layout contains a
 * TryAgainButton, finishes when the button is tapped. NoHistory keeps it off the back stack.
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
  /// Displays the purchase completed message. A click returns the user to the previous view.
  /// </summary>
  [Activity(
  Label = "Completed",
  ScreenOrientation = ScreenOrientation.Portrait,
  NoHistory = true)]
  public class PurchaseCompletedView : ViewBase
  {
    /// <summary>
    /// Casts the bound DataContext, which throws InvalidCastException if a different view model is
    /// bound.
    /// </summary>
    public PurchaseCompletedViewModel PaymentCompletedViewModel { get { return (PurchaseCompletedViewModel)this.DataContext; } }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      this.SetContentView(Resource.Layout.PurchaseCompletedView);

      TextView tryAgainButton = FindViewById<TextView>(Resource.Id.TryAgainButton);
      // Layouts without this button simply get no click handler.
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
