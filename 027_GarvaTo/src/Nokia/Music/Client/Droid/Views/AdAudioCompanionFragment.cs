/*
 * Fragment that shows a countdown for an audio advert and updates it as the player position
 * changes. It subscribes to PlayerDetails.PlayPositionChanged in OnResume and unsubscribes in
 * OnPause, so updates arrive only while it is resumed. Each position is passed to the UI thread
 * through the resolved dispatcher, where ManualAdCountdown.Convert turns it and the player details
 * into text.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Helpers;
using Nokia.Music.Features;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Client.Droid.Views
{
    public class AdAudioCompanionFragment : FragmentBase
    {
        TextView _countdown;
        IDispatcher _dispatcher;

        /// <summary>
        /// Sets the countdown view and dispatcher. Until this runs, ApplyPlayerPosition does
        /// nothing because the countdown field is still null.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_ad_audio_companion, container, false);
            _countdown = view.FindViewById<TextView>(Resource.Id.adAudioCompanion_textView_countdown);
            _dispatcher = Mvx.Resolve<IDispatcher>();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            var baseViewModel = (BaseViewModel)this.ViewModel;
            baseViewModel.PlayerDetails.PlayPositionChanged += OnPlayPositionChanged;
        }

        public override void OnPause()
        {
            base.OnPause();

            var baseViewModel = (BaseViewModel)this.ViewModel;
            baseViewModel.PlayerDetails.PlayPositionChanged -= OnPlayPositionChanged;
        }

        private void OnPlayPositionChanged(object sender, PlayerDetailsPostionEventArgs e)
        {
            this.ApplyPlayerPosition(e.PlayPostion);
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the text is set inside ToUi. The view
        /// model is read again when the action actually runs.
        /// </summary>
        void ApplyPlayerPosition(TimeSpan playPostion)
        {
            if (_countdown != null)
            {
                _dispatcher.ToUi(() =>
                {
                    var baseViewModel = (BaseViewModel)this.ViewModel;
                    _countdown.Text = ManualAdCountdown.Convert(playPostion, baseViewModel.PlayerDetails);
                });
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Only with a translucent status bar: the main layout's margin is adjusted with the
            // window, 0, and the navigation bar height.
            if (this.Activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentStatus))
            {
                var content = view.FindViewById<global::Android.Views.View>(Resource.Id.linearLayout_main);
                content.AdjustMarginForTranslucence(this.Activity.Window, 0, ControlsHelper.GetNavigationBarHeight(this.Activity.ApplicationContext));
            }
        }
    }
}
