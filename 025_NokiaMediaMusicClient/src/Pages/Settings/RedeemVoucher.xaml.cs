/*
 * Runs a voucher-redemption page: it reads a voucher id from the navigation query, passes it to
 * the view model, and submits the redemption once the entry animations finish. The Done and Cancel
 * application bar buttons are created only once, after the first animation completes. The Done
 * button's enabled state follows the view model's IsOperationInProgress through a PropertyChanged
 * handler that is attached on arrival and detached on leaving. Every submit first pushes the
 * focused text or password box's pending text into its binding, so the view model sees the latest
 * input.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.UIControls;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Media.MusicClient.ViewModels.Settings;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities;

#endregion

namespace Nokia.Media.MusicClient.Pages.Settings
{
    public partial class RedeemVoucher
    {
        private InvokableApplicationBarButton _cancelButton;
        /// <summary>
        /// Once set, AnimationsComplete never submits automatically again for this page instance,
        /// so later transitions back into the page do not resubmit.
        /// </summary>
        private bool _firstTimeRedemptionExecuted;
        /// <summary>
        /// Stays null until BuildApplicationBar runs, which is why OnNavigatedTo and
        /// ViewModelPropertyChanged null-check it before syncing IsEnabled.
        /// </summary>
        private InvokableApplicationBarButton _submitButton;

        public RedeemVoucher() 
        {
            InitializeComponent();
        }

        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            // Safe to call on every animation completion, because the bar and its buttons are
            // created only while ApplicationBar is still null.
            BuildApplicationBar();

            //Executed when the view has been navigated to after the first page load. 
            //This allows the user to come back from the home screen and have the attempted redemption
            //execute once the view has been transitioned into.
            //This also allows the first-time redemption to execute after all the animations are complete.
            if (ViewModel.Initialised && !_firstTimeRedemptionExecuted)
            {
                Submit();
                _firstTimeRedemptionExecuted = true;
            }
        }

        protected override void DoNavigateToViewModel()
        {
            base.DoNavigateToViewModel();
            string voucherId;
            // TryGetValue leaves voucherId null when the query has no VoucherId, so Initialise
            // receives null in that case.
            NavigationContext.QueryString.TryGetValue("VoucherId", out voucherId);
            ViewModel.Initialise(voucherId);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // If navigatiing back, do not perserve state. On next visit the voucher will need to be validated.
            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.CleanUpViewModelState();
            }

            // If navigating away from the app, end the voucher redemption
            if (e.NavigationMode == NavigationMode.New && !e.IsNavigationInitiator)
            {
                ViewModel.EndReedeemVoucher();
            }
            
            // Pairs with the subscription in OnNavigatedTo, so repeated visits never attach the
            // handler more than once.
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // On a fast app resume, navigate away from this page
            if (e.NavigationMode == NavigationMode.Reset)
            {
                ViewModel.NavigateAwayAfterFastResume();
            }
            // Called on every arrival, whatever the navigation mode, after the fast-resume check.
            ViewModel.EndReedeemVoucher();
            
            ViewModel.PropertyChanged += ViewModelPropertyChanged;

            if (_submitButton != null)
            {
                // On return visits the button already exists, and its handler was detached while
                // the page was away, so its state is resynced here.
                _submitButton.IsEnabled = !ViewModel.IsOperationInProgress;
            }

            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.ResumeFromTombstone();
            }
        }

        private void BuildApplicationBar()
        {
            // Creating the bar only when none exists means each button and click handler is added
            // once per page instance.
            if (ApplicationBar == null)
            {
                ApplicationBar = new ApplicationBar {Opacity = 0.999};

                _submitButton = new InvokableApplicationBarButton(AppBarImageUri.CheckButtonUri)
                {
                    Text = Translations.Resource.ApplicationButtonDone.SafeAppBarString(),
                    IsEnabled = !ViewModel.IsOperationInProgress
                };

                // Goes through Submit rather than the command directly, so the focused box's
                // binding is flushed first.
                _submitButton.Click += (sender, args) => Submit();
                ApplicationBar.Buttons.Add(_submitButton);

                _cancelButton = new InvokableApplicationBarButton(AppBarImageUri.CancelButtonUri)
                {
                    Text = Translations.Resource.ApplicationButtonCancel.SafeAppBarString()
                };
                // Cancel runs the command directly, with no binding flush.
                _cancelButton.Click += (sender, args) => ViewModel.CancelCommand.Execute(null);
                ApplicationBar.Buttons.Add(_cancelButton);
            }
        }

        private void FocusedTextBoxUpdateSource()
        {
            // A focused TextBox with a Text binding is flushed and the method returns; otherwise a
            // focused PasswordBox's Password binding is flushed; anything else, or an unbound box,
            // is left alone.
            object focused = FocusManager.GetFocusedElement();
            var textBox = focused as TextBox;
            if (textBox != null)
            {
                BindingExpression textBinding = textBox.GetBindingExpression(TextBox.TextProperty);
                if (textBinding != null)
                {
                    textBinding.UpdateSource();
                    return;
                }
            }

            var passwordBox = focused as PasswordBox;
            if (passwordBox != null)
            {
                BindingExpression passwordBinding = passwordBox.GetBindingExpression(PasswordBox.PasswordProperty);
                if (passwordBinding != null)
                {
                    passwordBinding.UpdateSource();
                }
            }
        }

        private void MusicVoucherInvoked(object sender, EventArgs e)
        {
            // Same submit path as the Done button.
            Submit();
        }

        private void Submit()
        {
            // Must run before the command, because a box that keeps focus has not yet pushed its
            // text to the view model.
            FocusedTextBoxUpdateSource();
            ViewModel.SubmitCommand.Execute(null);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches the property name case-insensitively; every other property change is
            // ignored.
            if (String.Equals(e.PropertyName, "IsOperationInProgress", StringComparison.OrdinalIgnoreCase))
            {
                if (_submitButton != null)
                {
                    _submitButton.IsEnabled = !ViewModel.IsOperationInProgress;
                }
            }
        }
    }
}
