/*
 * Dialog fragment that shows a brief confirmation panel at the top of the screen, built from a
 * supplied layout with an optional title, and runs a supplied action when tapped. OnCreateView
 * builds the content and closes an open right-hand drawer. OnStart removes the background dimming.
 * OnResume stretches the window across the screen with a transparent background, top gravity and
 * the window animation style.
 */
namespace GarvaTo.Droid
{
    using System;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using DialogFragment = Android.Support.V4.App.DialogFragment;
    using Android.Support.V4.Widget;

    public class TrackSavedToast: DialogFragment
    {
        private int _layout;

        private Action _action;

        private string _title;

        public TrackSavedToast(int layout, Action action, string title)
        {
            _layout = layout;
            _action = action;
            _title = title;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Window features must be requested before the dialog's content is set, and that
            // happens only after this view is returned.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            // With a translucent status bar, the dialog window may extend beyond the screen
            // limits, and the content is padded down further below to make up for it.
            if (Activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentStatus))
            {
                Dialog.Window.AddFlags(WindowManagerFlags.LayoutNoLimits);
            }

            Dialog.SetCanceledOnTouchOutside(true);
            
            View view = inflater.Inflate(_layout, container, true);

            view.Click += OnTapped;

            if (Activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentStatus))
            {
                // Pads the root 40 dp down, which is 80 pixels at density 2.0.
                view.FindViewById<LinearLayout>(Resource.Id.RootView).SetPadding(0, (int)(40 * Resources.DisplayMetrics.Density), 0, 0);
            }

            // if we're on the create playlist page, we're saving an existing
            // track to a playlist. Show the title in the confirmation
            TextView titleView = view.FindViewById<TextView>(Resource.Id.track_saved_title);
            // The title view is optional; a layout without it shows no title.
            if (titleView != null)
            {
                titleView.Text = _title;
            }

            // if drawer is open, close it
            DrawerLayout drawerLayout = Activity.FindViewById<DrawerLayout>(Resource.Id.DrawerLayout);

            if (drawerLayout != null && drawerLayout.IsDrawerOpen((int)GravityFlags.Right))
            {
                drawerLayout.CloseDrawer((int)GravityFlags.Right);
            }

            return (view);
        }

        /// <summary>
        /// Runs the action if one was given, then dismisses even when the activity's state has
        /// already been saved, where a plain Dismiss would throw.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            if (_action != null)
            {
                _action();
            }

            this.DismissAllowingStateLoss();
        }

        public override void OnStart()
        {
            // A dim amount of zero leaves the screen behind the panel undimmed; it is set before
            // base.OnStart shows the dialog.
            Dialog.Window.Attributes.DimAmount = 0f;
            base.OnStart();
        }
        
        public override void OnResume()
        {
            Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Dialog.Window.SetWindowAnimations(Resource.Style.AniWindow);
            Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            Dialog.Window.SetGravity(GravityFlags.Top);

            SetStyle(DialogFragment.StyleNoFrame, Resource.Style.Connect_Dialog);
            base.OnResume();
        }

    }
}
