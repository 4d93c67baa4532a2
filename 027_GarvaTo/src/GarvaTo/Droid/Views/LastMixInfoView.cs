/*
 * Portrait-only activity that shows the LastMixInfo layout in the Sorry theme, with no behaviour
 * beyond ViewBase.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GarvaTo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.GarvaTo.Sorry")]
    public class LastMixInfoView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LastMixInfo);
        }
    }
}
