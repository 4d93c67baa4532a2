/*
 * Fragment for an ad overlay: it inflates the overlay layout with bindings and then pads its main
 * container using the status bar height.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Helpers;

namespace Nokia.Music.Client.Droid.Views
{
    public class AdOverlayFragment : FragmentBase
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_adoverlay, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // No TranslucentStatus flag check happens here. AdjustPaddingForTranslucence gets the
            // window itself together with the status bar height.
            LinearLayout content = view.FindViewById<LinearLayout>(Resource.Id.relativeLayout_main);
            content.AdjustPaddingForTranslucence(this.Activity.Window, ControlsHelper.GetStatusBarHeight(this.Activity.ApplicationContext));
        }
    }
}
