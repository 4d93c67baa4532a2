/*
 * Activity shown when sign-in is required: it turns off the opening transition, shows the
 * signed-out error layout, and inflates an empty menu.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Nokia.Music.Client.Droid.Views
{
    [Activity]
    public class SignInRequiredView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Zero for both animations turns off the transition; it runs before base.OnCreate.
            this.OverridePendingTransition(0, 0);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.error_signed_out_view);
        }


        protected override void OnInflateMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.none, menu);
        }
    }
}
