/*
 * Shows a portrait-only confirmation screen built from the SubscribeCompleted layout, and closes
 * it when the action bar's home button is pressed.
 */
using Android.App;
using Android.OS;
using Android.Views;
using GarvaTo.Droid.Views;
using ActionBar = Android.Support.V7.App.ActionBar;

namespace GarvaTo.Droid
{
    /// <summary>
    /// NoHistory removes this activity from the back stack once the user leaves it, so Back never
    /// returns here.
    /// </summary>
    [Activity(NoHistory = true, Label = "Completed", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SubscribeCompletedView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SubscribeCompleted);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null)
            {
                int id = item.ItemId;

                switch (id)
                {
                    // Home is the action bar's up button, and Finish closes the screen.
                    case Android.Resource.Id.Home:
                        Finish();
                        break;

                    default:
                        break;
                }
            }
            
            // The base handler still runs for every item, including Home after Finish.
            return base.OnOptionsItemSelected(item);
        }
    }
}
