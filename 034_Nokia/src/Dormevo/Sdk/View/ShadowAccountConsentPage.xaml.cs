using Microsoft.Phone.Controls;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.View;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Dormevo.Sdk.View
{
    internal partial class ShadowAccountConsentPage : INavigation
    {
        #region Constant values
        private const int LeftMarginOfRichText = -24;
        #endregion

        #region Private fields
        /// <summary>
        /// Reference to the parent Container page instance
        /// </summary>
        private readonly ContainerPage _parent;

        /// <summary>
        /// Reference to the view Model instance
        /// </summary>
        private readonly ViewModel.ShadowAccountConsentViewModel _viewModel;

        /// <summary>
        /// Reference to the "Done" button instance
        /// </summary>
        private Microsoft.Phone.Shell.ApplicationBarIconButton _doneButton;

        private bool _tipsOpened;

        /// <summary>
        /// Flag to denote if the write back is already done 
        /// </summary>
        private bool _proceedWithBack;

        private bool _isSmcCheckBoxChecked = false;
        #endregion

        /// <summary>
        /// Initializes a new instance of the ShadowAccountConsentPage class.
        /// </summary>
        /// <param name="parent">Container page containing it </param>
        internal ShadowAccountConsentPage(ContainerPage parent)
        {
            InitializeComponent();

            //Save the parent container page
            _parent = parent;

            //Set the flag to False by default
            _proceedWithBack = false;
            ViewModel.MasterViewModel viewModel = parent.DataContext as ViewModel.MasterViewModel;
            if (viewModel != null)
            {
                // When the parent's DataContext is not a MasterViewModel, _viewModel stays null
                // and later member access on it throws.
                DataContext = _viewModel = viewModel.ShadowAccountConsentInfo;
            }

            AdjustFontSizeBasedOnResolution();
        }

        #region INavigation implementation

        /// <summary>
        /// This method handles the Go back mechanism for this page 
        /// </summary>
        /// <returns>returns true if it handled the back operation and false otherwise</returns>
        public bool HandleGoBack()
        {
            //ModalPage is open
            if(_tipsOpened)
            {
                OnTipsAndOffersCloseButtonClick(null,null);
                return true;
            }
            //If Message grid is visible then navigate back from message grid
            else if (MessageGrid.Visibility == Visibility.Visible)
            {
                OnMessageGridNoButtonClick(this, null);
                return true;
            }
            //  Indicate if operation is in progress or we dont need to bring up dialog
            else if (_viewModel.IsOperationInProgress == false)
            {
                // The first back press only shows the leave-confirmation grid and consumes the
                // press; _proceedWithBack is set by the Yes button or by a sign-in error, and only
                // then does back go through.
                if (false == _proceedWithBack)
                {
                    MessageGridContent.Text = string.Format( StringLibrary.A198, _viewModel.SelectedIdentityProvider.Name);

                    //Show the warning Popup
                    overlayCanvasForMessageGrid.Visibility = Visibility.Visible;
                    // The grid is set Visible, Collapsed, then Visible again within one handler,
                    // and it stays Visible afterwards.
                    MessageGrid.Visibility = Visibility.Visible;
                    MessageGrid.Visibility = Visibility.Collapsed;
                    MessageGrid.Visibility = Visibility.Visible;

                    //Disable all appbar buttons
                    foreach (var item in _parent.ApplicationBar.Buttons)
                    {
                        ((Microsoft.Phone.Shell.ApplicationBarIconButton)(item)).IsEnabled = false;
                    }
                    // The tray takes the chrome colour to match the message grid, and Yes and No
                    // both restore the background colour.
                    Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneChromeColor"]);
                    return true;
                }
                else
                {
                    //Increment the number of passes by extra "UI Pop" because of this shadow account creation flow
                    _parent.NumberOfAdditionalUiPops++;    
                }
           }

            // Returning true while an operation is in progress swallows the back press; otherwise
            // the container is left to navigate.
            return _viewModel.IsOperationInProgress;
        }

        /// <summary>
        /// This method handles any UI reload related operation for this page
        /// </summary>
        public void HandleUiReloaded()
        {
            //If the message grid was previously shown then proceed back by revealing this new screen
            if(MessageGrid.Visibility == Visibility.Visible)
            {
                // A warning grid that was open is closed as if No was pressed, so the page stays.
                OnMessageGridNoButtonClick(this, null);
            }
            //Initialize the application bar
            InitializeApplicationBar();

            //if tips grid is open then close it
            if(TipsGrid.Visibility == Visibility.Visible)
            {
                // This does not close an open tips overlay. It runs the open handler again, which
                // logs the tips event once more and re-applies the overlay state.
                OnTipsLinkClick(null, null);
            }
            else
            {
                Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
                Microsoft.Phone.Shell.SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            }
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        #endregion
        #region Control event handlers

        /// <summary>
        /// This method handles the page loaded event from ContainerPage.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            InitializeApplicationBar();
            //Display content as per the string

            //add the grammar formatting to the properr string
            _viewModel.ProgressBarMessage =  StringLibrary.A187;
            HeaderText.Text = string.Format(StringLibrary.A174, _viewModel.UserFirstName);
            IdpSuccessLabel.Text = string.Format(StringLibrary.A204, _viewModel.SelectedIdentityProvider.Name);

            string displayText;
            displayText = _viewModel.ConsentTypeValue == ConsentType.Implicit ? StringLibrary.A215 : StringLibrary.A234;

            // The localized text is split at its "{0}" placeholder so the hyperlink Run can sit
            // between the two halves; splitted[1] is read without a length check, so the string
            // must contain the placeholder or this throws. For example "Send me {0} by email"
            // gives "Send me" before the link and "by email" after it.
            string[] splitted = Regex.Split(displayText, @"\{0}");
            PleaseSendMe.Text = splitted[0].TrimEnd(' ');
            if (!string.IsNullOrEmpty(splitted[1]))
            {
                PleaseSendMe1.Text = splitted[1].TrimStart(' ');
            }

            // This runs deferred on the dispatcher, after the Loaded handler returns, so the
            // checkbox visibility, margin and initial state are applied once the visual tree is in
            // place.
            Dispatcher.BeginInvoke(() =>
            {
                if(_viewModel.ConsentTypeValue == ConsentType.Implicit)
                {
                    SMCCheckBox.Visibility = Visibility.Collapsed;
                    RichText.Margin = new Thickness(0,0,0,0);
                }
                else
                {
                    // The negative margin pulls the text left toward the checkbox column; with
                    // Implicit consent the checkbox is hidden and the margin is zero.
                    RichText.Margin = new Thickness(LeftMarginOfRichText,0,0,0);
                }
                // The starting checkbox state is kept in a field so OnDoneButtonClick can log the
                // original value next to the final one. Only the Preticked consent type starts
                // checked.
                _viewModel.IsSmcCheckBoxChecked =  _isSmcCheckBoxChecked = (_viewModel.ConsentTypeValue == ConsentType.Preticked) ;
                
            });

            var visibility = (Visibility)this.Resources["PhoneLightThemeVisibility"];

            if (visibility == Visibility.Visible)
            {
                _parent.ApplicationBar.ForegroundColor = Colors.Black;
            }
            else
            {
                _parent.ApplicationBar.ForegroundColor = Colors.White;
            }

            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            Microsoft.Phone.Shell.SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        /// <summary>
        /// This method initializes the application bar.  
        /// </summary>
        private void InitializeApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true; 

            if (null == _doneButton)
            {
                // This takes the first container app-bar button as Done and hooks it only once;
                // OnPageUnloaded unhooks it and clears the field so a later load hooks it again.
                _doneButton = _parent.ApplicationBar.Buttons[0] as Microsoft.Phone.Shell.ApplicationBarIconButton;

                if (null != _doneButton)
                {
                    _doneButton.Text = StringLibrary.A135;
                    _doneButton.Click += OnDoneButtonClick;
                }
            }

            if (null != _doneButton)
            {
                if (_viewModel.IsOperationInProgress == false)
                {
                    _doneButton.IsEnabled = true;
                }
                else
                {
                    _doneButton.IsEnabled = false;
                }

            }
            //  If no buttons to be show, just remove th cancel button from there. 
            if (_parent.ApplicationBar.Buttons.Count == 2)
            {
                _parent.ApplicationBar.Buttons.RemoveAt(1);
            }

        }

        /// <summary>
        /// This method handles the page unloaded event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            _parent.ApplicationBar.IsVisible = false;

            if (null != _doneButton)
            {
                _doneButton.Click -= OnDoneButtonClick;
            }
            
            _doneButton = null;

            // The view model is told to reset when the page unloads, and the app bar is hidden.
            _viewModel.ResetUiElements(false);
        }

        /// <summary>
        /// This method handles the done button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnDoneButtonClick(object sender, EventArgs e)
        {
            Logger.Log(this, "Start : UseCase : ShadowAccountCreation");
            if (null != _doneButton)
            {
                _doneButton.IsEnabled = false;
            }
            _parent.Focus();

            //Trigger the shadow account sign in and hook further events
            _viewModel.SignInCompleted += OnSignInCompleted;
            _viewModel.CreateShadowAccount();

            // Acceptance is logged right after the create request starts, whatever its outcome.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("use_fbshda_action", "accepted");
            NacLogger.Log("use_fbshda", dict);
            Dictionary<string, string> dictSMCInfo = new Dictionary<string, string>();
            dictSMCInfo.Add("use_smcact_original", _isSmcCheckBoxChecked ? "pre-ticked" : "un-ticked" );
            dictSMCInfo.Add("use_smcact_final", _viewModel.IsSmcCheckBoxChecked ? "pre-ticked" : "un-ticked");
            NacLogger.Log("use_smcact", dictSMCInfo);
        }

        /// <summary>
        /// This method handles the cancel button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            _parent.GoBack(false);
        }

        /// <summary>
        /// This method handles the SignInComplete event
        /// </summary>
        /// <param name="error">ErrorData parameter containing the error information</param>
        private void OnSignInCompleted(ErrorData error)
        {
            // Unhook the event handler
            _viewModel.SignInCompleted -= OnSignInCompleted;

            if (null != error)
            {
                // An IO error closes the container, just as a successful sign-in does.
                if (error.IsIOError())
                {
                    _parent.Close(true);
                    return;
                }
                else if (error.MapInternalErrorCode()==InternalErrorCode.E_INVALID_OR_EXPIRED_EXTERNAL_TOKEN)
                {
                    _proceedWithBack = true;

                    //Decrement the number of passes by extra "UI Pop" because of this shadow account creation flow
                    //Not required for invalid or expired external token. Only IO error and 'unable to sen me tips'  needs it
                    _parent.NumberOfAdditionalUiPops--;
                    _parent.GoBack(false);
                    return;
                }
                
                // Handle 'Confirm purchase failed' IO error gracefully as well. In other normal IO errors its fine(we stay on same page)
                else if(error.ErrorCode.Equals("Confirm Purchase failed"))
                {
                    _proceedWithBack = true;
                    _parent.GoBack(false);
                    return;
                }

                // For any other error the page stays open and Done is enabled again for a retry.
                if (null != _doneButton)
                {
                    _doneButton.IsEnabled = true;
                }
            }

            // error is null when we have a successful sign in
            if (error == null)
            {
                _parent.Close(true);
            }
        }

        /// <summary>
        /// This method handles the TipsLink click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnTipsLinkClick(object sender, RoutedEventArgs e)
        {
            NacLogger.Log("use_newoffshd", null);
            _parent.Focus();
            // While the overlay is open, Done and the checkbox are disabled and the content is
            // dimmed. OnTipsAndOffersCloseButtonClick reverses each of these steps.
            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)this.Resources["PhoneChromeColor"]);
            if (null != _doneButton)
            {
                _doneButton.IsEnabled = false;
            }
            _tipsOpened = true;
            FullContent.Opacity = 0.7;
            TipsGrid.Visibility = Visibility.Visible;
            SMCCheckBox.IsEnabled = false;
        }

        /// <summary>
        /// This method handles the tipsandoffers close button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnTipsAndOffersCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)this.Resources["PhoneBackgroundColor"]);
            if (null != _doneButton)
            {
                _doneButton.IsEnabled = true;
            }
            FullContent.Opacity = 1;
            // The link foreground is reset to black or white to match the theme when the overlay
            // closes.
            RefreshHyperlinkColor();
            TipsGrid.Visibility = Visibility.Collapsed;
            _tipsOpened = false;
            SMCCheckBox.IsEnabled = true;
        }

        /// <summary>
        /// This method refresh the HyperlinkColor based on theme
        /// </summary>
        private void RefreshHyperlinkColor()
        {
            Visibility lightThemeVisibility = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            TipsLink.Foreground = (lightThemeVisibility == Visibility.Visible)
                ? new SolidColorBrush(Colors.Black)
                : new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// This method handles the Yes button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnMessageGridYesButtonClick(object sender, RoutedEventArgs e)
        {
            MessageGrid.Visibility = Visibility.Collapsed;
            overlayCanvasForMessageGrid.Visibility = Visibility.Collapsed;

            //Reenable all appbar buttons
            foreach (var item in _parent.ApplicationBar.Buttons)
            {
                ((Microsoft.Phone.Shell.ApplicationBarIconButton)(item)).IsEnabled = true;
            }
            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);

            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("use_fbshda_action", "denied");
            NacLogger.Log("use_fbshda", dict);

            // This is set before GoBack so the HandleGoBack call it triggers lets the navigation
            // through instead of showing the warning again.
            _proceedWithBack = true;

            _parent.GoBack(false);
        }

        /// <summary>
        /// This method handles the No button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void OnMessageGridNoButtonClick(object sender, RoutedEventArgs e)
        {
            MessageGrid.Visibility = Visibility.Collapsed;
            overlayCanvasForMessageGrid.Visibility = Visibility.Collapsed;

            //Reenable all appbar buttons
            foreach (var item in _parent.ApplicationBar.Buttons)
            {
                ((Microsoft.Phone.Shell.ApplicationBarIconButton)(item)).IsEnabled = true;
            }
            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
        }
        #endregion

         private void AdjustFontSizeBasedOnResolution()
        {
            ResolutionHelper resolutionHelper = new ResolutionHelper();
            // On Full HD screens these text blocks are scaled to 80% of their XAML size. The
            // constructor runs this once per instance, so the sizes do not shrink again.
            if (resolutionHelper.IsFullHD)
            {
                HeaderText.FontSize *= 0.8;
                IdpSuccessLabel.FontSize *= 0.8;
                EmailId.FontSize *= 0.8;
                RichText.FontSize *= 0.8;
            }
        }
    }
}
