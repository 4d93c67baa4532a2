/*
 * Player menu fragment that inflates the pivot content layout with bindings. When the window has a
 * translucent status bar, it adjusts its main linear layout's margin with the status bar height.
 */
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Helpers;

namespace Nokia.Music.Client.Droid.Views.Fragments.Player
{
    public class PlayerMenuFragment : FragmentBase
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_pivot_content, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if (this.Activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentStatus))
            {
                // Looks the layout up through this.View, which by now is the view returned from
                // OnCreateView.
                var content = this.View.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.linearLayout_main);
                content.AdjustMarginForTranslucence(this.Activity.Window, ControlsHelper.GetStatusBarHeight(this.Activity.ApplicationContext));
            }
        }
    }
}
