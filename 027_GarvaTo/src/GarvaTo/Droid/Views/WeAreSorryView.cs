/*
 * Portrait-only error activity in the Sorry theme that shows the WeAreSorry layout and returns
 * false from CheckAppInitialisation, turning off that ViewBase check for this screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GarvaTo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.GarvaTo.Sorry")]
    public class WeAreSorryView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);           
            SetContentView(Resource.Layout.WeAreSorry);
        }

        protected override bool CheckAppInitialisation
        {
            get { return false; }
        }
    }
}
