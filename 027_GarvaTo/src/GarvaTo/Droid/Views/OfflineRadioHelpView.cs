/*
 * Shows a static portrait help screen from a single layout, with up navigation leading to
 * MainContainerView.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GarvaTo.Droid.Views
{
	[Activity(
		Label = "@string/C_OfflineHelpTitle",
		ScreenOrientation = ScreenOrientation.Portrait,
		ParentActivity = typeof(MainContainerView))]
	public class OfflineRadioHelpView : ViewBase
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.OfflineRadioHelpView_Content);
		}
	}
}
