/*
 * A feedback screen where a seek bar sets a rating on the view model and bindings tie a switch to
 * AllowEmail and the send button to SubmitNpsCommand. OnResume rebuilds the layout only while
 * SubmitEnabled is false, hiding the seek bar thumb and the rating visuals until the first touch
 * reveals them. The view model's PropertyChanged is subscribed in OnResume and removed in OnPause.
 * When NpsSent becomes true, the soft keyboard is hidden.
 */
using System;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Droid.Analytics;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Settings;
using GarvaTo.Converters;

namespace GarvaTo.Droid.Views
{
    [Activity(
        Label = "@string/C_SettingsViewFeedbackTitle",
        ScreenOrientation = ScreenOrientation.Portrait,
        ParentActivity = typeof(SettingsView))]
    public class NpsView : ViewBase,
                           SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Yields null when ViewModel is not an NpsViewModel, and every caller here dereferences it
        /// without a check.
        /// </summary>
        private NpsViewModel NpsViewModel { get { return ViewModel as NpsViewModel; } }
        private SeekBar _seekBar;
        private SwitchCompat _npsSwitch;
        private EnhancedButton _sendButton;

        public SwitchCompat NpsSwitch
        {
            // Looked up once per content view; OnResume clears it before setting the content view
            // again.
            get { return _npsSwitch ?? (_npsSwitch = FindViewById<SwitchCompat>(Resource.Id.NPSEmailSwitch)); }
        }

        /// <summary>
        /// Cached the same way as NpsSwitch and cleared with it in OnResume.
        /// </summary>
        public EnhancedButton SendButton
        {
            get { return _sendButton ?? (_sendButton = FindViewById<EnhancedButton>(Resource.Id.NPSSendButton)); }
        }

        /// <summary>
        /// The rating follows every progress change, whether from a touch or from code, because
        /// fromUser is ignored.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            NpsViewModel.Rating = progress;
        }

        /// <summary>
        /// The first touch undoes the hiding done in OnResume. It also copies the current progress,
        /// so a tap with no drag still records a rating.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            FindViewById<TextView>(Resource.Id.NPSEmptySeekBarText).Visibility = Android.Views.ViewStates.Invisible;
            _seekBar.Thumb.SetAlpha(255);
            FindViewById<LinearLayout>(Resource.Id.NPSImageLayout).Visibility = Android.Views.ViewStates.Visible;
            FindViewById<TextView>(Resource.Id.NPSRatingText).Visibility = Android.Views.ViewStates.Visible;
            NpsViewModel.Rating = seekBar.Progress;
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }

        protected override void OnPause()
        {
            base.OnPause();
            NpsViewModel.PropertyChanged -= PropertyChanged;
        }

        private void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;
            // Matched by its literal name, so this string must follow any rename of the view model
            // property.
            if (propertyName == "NpsSent")
            {
                var sendButton = FindViewById<TextView>(Resource.Id.NPSSendButton);
                if (sendButton != null && NpsViewModel.NpsSent)
                {
                    // The window token of the send button identifies which window's keyboard to
                    // dismiss.
                    var imm = GetSystemService(InputMethodService) as InputMethodManager;
                    if (imm != null)
                    {
                        imm.HideSoftInputFromWindow(sendButton.WindowToken, HideSoftInputFlags.None);
                    }
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // While submission is enabled, the current layout and its state are kept as they are;
            // otherwise a fresh layout replaces them.
            if (!NpsViewModel.SubmitEnabled)
            {
                // The new layout's switch and send button are looked up again for its bindings.
                _npsSwitch = null;
                _sendButton = null;
                SetContentView(Resource.Layout.NpsView_Content);

                // A new listener is attached because the layout was just replaced.
                _seekBar = FindViewById<SeekBar>(Resource.Id.NPSSeekBar);
                _seekBar.SetOnSeekBarChangeListener(this);
                _seekBar.Thumb.SetAlpha(0); //thumb image remains on the screen even when is equal to 0, so it is hidden before the user touch the control       
                FindViewById<LinearLayout>(Resource.Id.NPSImageLayout).Visibility = Android.Views.ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.NPSRatingText).Visibility = Android.Views.ViewStates.Invisible;

                var sendButton = FindViewById<TextView>(Resource.Id.NPSSendButton);
                // The button starts disabled in each rebuilt layout.
                sendButton.Enabled = false;
                sendButton.RegisterNavigationControl(NavigationControl.Feedback_SendButton, true);
            }

            // Keeps the keyboard closed on every resume, not only after a rebuild.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // Removed again in OnPause, so repeated resume and pause cycles never stack up
            // handlers.
            NpsViewModel.PropertyChanged += PropertyChanged;
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var bindings = this.CreateBindingSet<NpsView, NpsViewModel>();
            bindings.Bind(NpsSwitch).To(vm => vm.AllowEmail);
            bindings.Bind(SendButton).For("Click").To(vm => vm.SubmitNpsCommand);
            // Alpha follows SubmitEnabled through the inverting converter instead of enabling or
            // disabling the button.
            bindings.Bind(SendButton)
                    .For(x => x.Alpha)
                    .To(vm => vm.SubmitEnabled)
                    .WithConversion(new InvertedBooleanToHalfOpacityConverter(), null);
            bindings.Apply();
        }
    }
}
