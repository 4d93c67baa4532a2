/*
 * Shows a portrait screen with a fixed content layout, turns off the action bar's home and up
 * buttons, and adds no menu items.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;

namespace GarvaTo.Droid.Views
{
	[Activity(
		Label = "@string/C_ApplicationName", 
		ScreenOrientation = ScreenOrientation.Portrait, 
		Theme = "@style/Theme.GarvaTo.NoUpIndicator")]
	public class MandatoryUpgradeView : ViewBase
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.MandatoryUpgradeView_Content);
			ActionBar.SetHomeButtonEnabled(false);
			ActionBar.SetDisplayHomeAsUpEnabled(false);
		}

		/// <summary>
		/// Empty override, so this screen inflates no options menu items of its own.
		/// </summary>
		protected override void OnInflateMenu(IMenu menu)
		{
		}
	}
}
