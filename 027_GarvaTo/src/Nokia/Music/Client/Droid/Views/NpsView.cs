/*
 * Rating screen whose seek bar writes its progress into the view model's Rating. When the view
 * model's SubmitEnabled is false on resume, the layout is set fresh in a hidden state: transparent
 * thumb, no low and high labels, invisible score text and a disabled submit button. The first
 * touch on the bar reveals those views. Between resume and pause the view listens for NpsSent and
 * hides the soft keyboard once it becomes true.
 */
namespace Nokia.Music.Client.Droid.Views
{
    using System;
    using System.ComponentModel;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using global::Nokia.Music.Client.Droid.Analytics;
    using global::Nokia.Music.Features.UserHistory.Schema;
    using global::Nokia.Music.ViewModels.Settings;

    [Activity]
    public class NpsView : ViewBase, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Set only in OnResume when the layout is set; OnStartTrackingTouch relies on it.
        /// </summary>
        private SeekBar _seekBar;

        private NpsViewModel NpsViewModel
        {
            get { return this.ViewModel as NpsViewModel; }
        }

        /// <summary>
        /// Runs for user drags and programmatic changes alike, so Rating always mirrors the bar's
        /// progress.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            this.NpsViewModel.Rating = progress;
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.Action_close, menu);
        }

        /// <summary>
        /// The first touch swaps the placeholder thumb text for the real thumb: alpha goes from 0
        /// to 255, fully opaque.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            var thumbText = this.FindViewById<TextView>(Resource.Id.nps_score_thumb);
            thumbText.Visibility = ViewStates.Invisible;

            this._seekBar.Thumb.SetAlpha(255);

            var lowhighLabels = FindViewById<LinearLayout>(Resource.Id.nps_score_low_high_labels);
            lowhighLabels.Visibility = ViewStates.Visible;

            var ratingText = FindViewById<TextView>(Resource.Id.nps_score_text);
            ratingText.Visibility = ViewStates.Visible;
            // Copies the current progress so a tap that doesn't move the thumb still sets a
            // rating.
            NpsViewModel.Rating = seekBar.Progress;
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Undoes the subscription made in OnResume so a paused screen gets no property
            // callbacks.
            NpsViewModel.PropertyChanged -= this.PropertyChanged;
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "NpsSent":
                    var submitButton = FindViewById<Button>(Resource.Id.nps_submit_button);

                    // The button lookup can return null, for example if the layout was never set;
                    // then nothing is hidden.
                    if (submitButton != null && this.NpsViewModel.NpsSent)
                    {
                        var inputMethodManager = this.GetSystemService(Context.InputMethodService) as InputMethodManager;

                        if (inputMethodManager != null)
                        {
                            inputMethodManager.HideSoftInputFromWindow(submitButton.WindowToken, HideSoftInputFlags.None);
                        }
                    }
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // With SubmitEnabled already true, the content view is not set again, so the views
            // keep their current state.
            if (!this.NpsViewModel.SubmitEnabled)
            {
                this.SetContentView(Resource.Layout.Settings_NpsView);
                this._seekBar = FindViewById<SeekBar>(Resource.Id.nps_score_seek_bar);
                this._seekBar.SetOnSeekBarChangeListener(this);

                // A transparent thumb makes the bar look unrated until the user touches it.
                this._seekBar.Thumb.SetAlpha(0);

                var lowHigh = FindViewById<LinearLayout>(Resource.Id.nps_score_low_high_labels);
                lowHigh.Visibility = ViewStates.Gone;

                var ratingText = FindViewById<TextView>(Resource.Id.nps_score_text);
                ratingText.Visibility = ViewStates.Invisible;

                var submitButton = FindViewById<Button>(Resource.Id.nps_submit_button);
                submitButton.Enabled = false;

                submitButton.RegisterNavigationControl(NavigationControl.Rate, true);
            }

            // Keeps the keyboard from opening when the window gains focus.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // Subscribed after the layout setup, so a NpsSent change can find the submit button.
            this.NpsViewModel.PropertyChanged += this.PropertyChanged;
        }
    }
}
