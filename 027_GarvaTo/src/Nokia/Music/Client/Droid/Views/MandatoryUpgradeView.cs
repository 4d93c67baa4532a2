/*
 * Activity that shows the mandatory upgrade layout with action bar home/up navigation disabled and
 * no options menu items.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;

using Cirrious.MvvmCross.Droid.Fragging;

using Nokia.Music.Client.Droid.ViewModels;

namespace Nokia.Music.Client.Droid.Views
{
    [Activity]
    public class MandatoryUpgradeView: ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.V_UpgradeMandatory);

            // Both are turned off so the action bar gives no way to navigate away from the upgrade
            // screen.
            ActionBar.SetHomeButtonEnabled(false);
            ActionBar.SetDisplayHomeAsUpEnabled(false);
        }

        /// <summary>
        /// Left empty so no menu items are inflated.
        /// </summary>
        protected override void OnInflateMenu(IMenu menu)
        {
            //Do Nothing
        }
    }
}
