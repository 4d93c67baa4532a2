/*
 * Portrait-only, single-top activity that shows the SubscriptionPackage layout; a relaunch while
 * it is on top reuses the instance. The operator billing screen names it as its parent.
 */
using Android.Content.PM;
using Android.OS;
using GarvaTo.ViewModels.Payments;

namespace GarvaTo.Droid.Views
{
    [Android.App.Activity(Label = "Test", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, Theme = "@style/Theme.GarvaTo.Waves")]
    public class SubscriptionPackagesView : ViewBase
    {
        protected SubscriptionPackagesViewModel SubscriptionPackagesViewModel
        {
            get
            {
                // A direct cast, so a DataContext of another type throws InvalidCastException
                // instead of giving null.
                return (SubscriptionPackagesViewModel)DataContext;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SubscriptionPackage);
        }
    }
}
