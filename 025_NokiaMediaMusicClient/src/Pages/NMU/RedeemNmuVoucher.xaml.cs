using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Shell;

namespace Nokia.Media.MusicClient.Pages.NMU
{
    [CoverageExclude]
    public partial class RedeemNmuVoucher : RedeemNmuVoucherCore
    {
        // Cancel Application Bar button.
        private InvokableApplicationBarButton _cancelButton;

        // Submit Application Bar button.
        private InvokableApplicationBarButton _submitButton;

        public RedeemNmuVoucher()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Invoked when animations complete.
        /// </summary>
        /// <param name="animationType">Animation type.</param>
        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);

            // The bar is built after the page animations finish. BuildApplicationBar returns early
            // once a bar exists, so repeated calls add no duplicate buttons.
            this.BuildApplicationBar();
        }

        /// <summary>
        /// Override OnNavigatedFrom method to perform actions when leaving this page.
        /// </summary>
        /// <param name="navigationEventArgs">
        /// Event data for the event.
        /// </param>
        protected override void OnNavigatedFrom(NavigationEventArgs navigationEventArgs)
        {
            base.OnNavigatedFrom(navigationEventArgs);
            // The redeem session ends when the user goes back, or when a navigation not started by
            // this app takes them away. Forward navigation within the app keeps the session alive.
            if (navigationEventArgs.NavigationMode == NavigationMode.Back
                || (navigationEventArgs.NavigationMode == NavigationMode.New && !navigationEventArgs.IsNavigationInitiator))
            {
                this.ViewModel.EndReedeemVoucher();
            }

            // Detach here, because OnNavigatedTo subscribes again on every arrival.
            this.ViewModel.PropertyChanged -= this.ViewModelPropertyChanged;
        }

        /// <summary>
        /// On Navigated To handler.
        /// </summary>
        /// <param name="navigationEventArgs">
        /// Event data for the event.
        /// </param>
        protected override void OnNavigatedTo(NavigationEventArgs navigationEventArgs)
        {
            base.OnNavigatedTo(navigationEventArgs);

            this.ViewModel.PropertyChanged += this.ViewModelPropertyChanged;
            // The Done button is null until the first animation completes. On a return, resync it
            // with the progress flag, which may have changed while the page was not listening.
            if (this._submitButton != null)
            {
                this._submitButton.IsEnabled = !this.ViewModel.IsOperationInProgress;
            }

            if (navigationEventArgs.NavigationMode == NavigationMode.Back)
            {
                // A back navigation may follow tombstoning, so the view model restores its state.
                this.ViewModel.ResumeFromTombstone();
            }
        }
        
        /// <summary>
        /// Builds the application bar.
        /// </summary>
        private void BuildApplicationBar()
        {
            // Only build bar if it does not exist.
            if (this.ApplicationBar == null)
            {
                // Create the application bar.
                this.ApplicationBar = new ApplicationBar();
                // An opacity below 1 makes the application bar overlay the page instead of
                // shrinking it.
                this.ApplicationBar.Opacity = 0.999;

                // Create a new Done button.
                this._submitButton = new InvokableApplicationBarButton(AppBarImageUri.CheckButtonUri);
                this._submitButton.Text = Resource.ApplicationButtonDone.SafeAppBarString();
                // Done stays disabled while an operation runs, so a request cannot be submitted
                // twice.
                this._submitButton.IsEnabled = !this.ViewModel.IsOperationInProgress;
                this._submitButton.Click += (sender, args) =>
                {
                    this.Submit();
                };
                
                this.ApplicationBar.Buttons.Add(this._submitButton);

                // Create a new Cancel button.
                this._cancelButton = new InvokableApplicationBarButton(AppBarImageUri.CancelButtonUri);
                this._cancelButton.Text = Resource.ApplicationButtonCancel.SafeAppBarString();
                this._cancelButton.Click += (sender, args) =>
                {
                    this.ViewModel.CancelCommand.Execute(null);
                };

                this.ApplicationBar.Buttons.Add(this._cancelButton);
            }
        }

        /// <summary>
        /// Updates the sources of the currently focused TextBox element.
        /// </summary>
        private void FocusedTextBoxUpdateSource()
        {
            var focusedControl = FocusManager.GetFocusedElement();
            var focusedTextBox = focusedControl as TextBox;
            if (focusedTextBox != null)
            {
                var expression = focusedTextBox.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                {
                    expression.UpdateSource();
                }
            }
            else
            {
                var focusedPasswordBox = focusedControl as PasswordBox;
                if (focusedPasswordBox != null)
                {
                    var binding = focusedPasswordBox.GetBindingExpression(PasswordBox.PasswordProperty);
                    if (binding != null)
                    {
                        binding.UpdateSource();
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles the Invoked event of the voucher control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void NMUVoucherInvoked(object sender, EventArgs e)
        {
            // Invoking the voucher control submits through the same path as the Done button.
            this.Submit();
        }        

        /// <summary>
        /// Submit redeem voucher info to backend.
        /// </summary>
        private void Submit()
        {
            // TextBox and PasswordBox bindings push their value only when focus is lost.
            // Application bar buttons do not take focus, so without this the last edit would not
            // reach the view model before submitting.
            this.FocusedTextBoxUpdateSource();
            this.ViewModel.SubmitCommand.Execute(null);
        }

        /// <summary>
        /// View model property changed handler.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="e">
        /// Event handler argument.
        /// </param>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is compared ignoring case.
            if (string.Equals(e.PropertyName, "IsOperationInProgress", StringComparison.OrdinalIgnoreCase)
                && this._submitButton != null)
            {
                this._submitButton.IsEnabled = !this.ViewModel.IsOperationInProgress;
            }
        }
    }
}
