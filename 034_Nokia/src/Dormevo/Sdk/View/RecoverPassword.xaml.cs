#define ENABLE_NAC_LOGGING

namespace Nokia.Dormevo.Sdk.View
{
    #region

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Info;
    using Microsoft.Phone.Shell;
    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Utilities.NAC;
    using Nokia.Dormevo.Sdk.ViewModel;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.ViewModel;
    using Nokia.Noa.Sdk.View;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Sdk;

    #endregion

    /// <summary>
    ///     Control which will be loaded on click forgot password in the login screen
    /// </summary>
    internal partial class RecoverPassword : UserControl, INavigation
    {
        #region Fields
        private readonly ContainerPage _parent;
        private readonly ValidationUtils _validationUtils;
        private readonly RecoverPasswordViewModel _viewModel;
        private static bool _isInvalidField;
        private ApplicationBarIconButton _doneButton;
        private double scrollHeight = 0;
        #endregion Fields
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the RecoverPassword class.
        /// </summary>
        /// <param name="parent">The reference of ContainerPage</param>
        internal RecoverPassword(ContainerPage parent)
        {
            this.InitializeComponent();
            this._parent = parent;
            this._validationUtils = new ValidationUtils();

            var viewModel = this._parent.DataContext as MasterViewModel;

            if (viewModel != null)
            {
                // The control shares the parent's MasterViewModel sub-object, so field values
                // survive while this control is recreated. If the parent's DataContext is not a
                // MasterViewModel, _viewModel stays null.
                this.DataContext = this._viewModel = viewModel.RecoverPasswordInfo;
            }

            // This runs in the constructor, so the fonts are scaled once per instance. Each
            // instance is created from the XAML sizes.
            this.AdjustFontSizeBasedOnResolution();
        }

        #endregion Constructors

        #region INavigation  Implementation

        /// <summary>
        ///     Handles the back navigation requests.
        /// </summary>
        /// <returns>whether the back navigation to be handled by the UI or by the core itself..</returns>
        public bool HandleGoBack()
        {
            // The UI is reset only when no request is running. The return value is read after that
            // reset.
            if (!this._viewModel.IsOperationInProgress)
            {
                this._viewModel.ResetUiElements(false, true);
            }

            return this._viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            // After success, the confirmation grid stays visible on reload with the app bar
            // hidden, and focus and scroll are not restored.
            if (this.HelpMessageGrid.Visibility == Visibility.Visible)
            {
                this._parent.ApplicationBar.IsVisible = false;
                return;
            } 

            // The focused field name stored in the view model is used to put focus back in the
            // same box after the UI is reloaded.
            if (string.IsNullOrEmpty(this._viewModel.FocussedFieldName))
            {
                this.DeActivateScrollBar();
            }
            else
            {
                if (this._viewModel.FocussedFieldName == this.Email.Name)
                {
                    this.Email.Focus();
                }
                else if (this._viewModel.FocussedFieldName == this.Mobile.Name)
                {
                    this.Mobile.Focus();
                }
            }

            SystemTray.SetBackgroundColor(this._parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(this._parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            this._parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        #endregion INavigation  Implementation

        #region Event Handler

        /// <summary>
        ///     Handles the Loaded event of the RecoverPassword control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void RecoverPasswordLoaded(object sender, RoutedEventArgs e)
        {
            this._viewModel.ProgressBarMessage = StringLibrary.A187;
            this.InitializeApplicationBar();
            ShowEmailOrMobileGrid();
            // This handler is added on every load and removed again in the Unloaded handler.
            DeviceStatus.KeyboardDeployedChanged += new EventHandler(this.OnKeyboardDeployedChanged);
            // Black or white text is picked from the theme resource so the app-bar icons stay
            // readable.
            Visibility visibility = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (visibility == Visibility.Visible)
            {
                this._parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.Black;
            }
            else
            {
                this._parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.White;
            }
            SystemTray.SetBackgroundColor(this._parent, (System.Windows.Media.Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(this._parent, (System.Windows.Media.Color)Application.Current.Resources["PhoneForegroundColor"]);
            this._parent.ApplicationBar.BackgroundColor = (System.Windows.Media.Color)Application.Current.Resources["PhoneChromeColor"];

            // The layout is forced first so ExtentHeight reflects the grid that was just made
            // visible.
            this.LayoutRoot.UpdateLayout();

            // The 15-unit allowance turns the scroll bar on slightly before the content fully
            // reaches the page height. For example, with a page height of 800, any extent of 785
            // or more shows the bar and pins the viewer to 800.
            if (this.scrollViewer.ExtentHeight >= this._parent.pageHeightAsPerResolution - 15)
            {
                this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                this.scrollViewer.Height = this._parent.pageHeightAsPerResolution;
            }
        }

        private void ShowEmailOrMobileGrid()
        {
            // If neither flag is set, both grids keep their previous visibility.
            if (this._viewModel.IsEmailVisible)
            {
                this.gridEmail.Visibility = Visibility.Visible;
                this.gridTextMessage.Visibility = Visibility.Collapsed;
            }
            else if (this._viewModel.IsMobileVisibie)
            {
                this.gridEmail.Visibility = Visibility.Collapsed;
                this.gridTextMessage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        ///     Handles the Unloaded event of the RecoverPassword control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void RecoverPasswordUnloaded(object sender, RoutedEventArgs e)
        {
            // The app bar belongs to the container page, so it is hidden and the click handler
            // detached. This keeps a later screen from firing this control's submit.
            this._parent.ApplicationBar.IsVisible = false;
            DeviceStatus.KeyboardDeployedChanged -= this.OnKeyboardDeployedChanged;

            if (this._doneButton != null)
            {
                this._doneButton.Click -= this.OnDoneButtonClick;
            }

            this._doneButton = null;
        }

        /// <summary>
        ///     Initializes the application bar buttons.
        /// </summary>
        private void InitializeApplicationBar()
        {
            this._parent.ApplicationBar.IsVisible = true;

            if (this._doneButton == null)
            {
                // The first button in the shared app bar is taken over as the done button. It is
                // labelled and hooked up only once per load, and released again in the Unloaded
                // handler.
                this._doneButton = this._parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;

                if (this._doneButton != null)
                {
                    this._doneButton.Text = StringLibrary.A135;
                    this._doneButton.Click += this.OnDoneButtonClick;
                }
            }

            if (this._doneButton != null)
            {
                // While a request is running, the button stays disabled whatever the field
                // contents are.
                if (!this._viewModel.IsOperationInProgress)
                {
                    this._doneButton.IsEnabled = (!string.IsNullOrEmpty(this._viewModel.Email) || !string.IsNullOrEmpty(this._viewModel.Mobile)) && !string.IsNullOrEmpty(this._viewModel.CaptchaText);
                }
                else
                {
                    this._doneButton.IsEnabled = false;
                }
            }

            // The parent's app bar may carry a second button from another screen. This screen
            // shows only done.
            if (this._parent.ApplicationBar.Buttons.Count == 2)
            {
                this._parent.ApplicationBar.Buttons.RemoveAt(1);
            }
        }

        /// <summary>
        ///     Called when done button is clicked on the application bar
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnDoneButtonClick(object sender, EventArgs e)
        {
            // Moving focus to the parent commits any pending text-box binding and dismisses the
            // keyboard before validation reads the view model.
            this._parent.Focus();
            this.Dispatcher.BeginInvoke(() => this.scrollViewer.ScrollToVerticalOffset(0));

            // Only the visible field is validated. An empty field is never validated, so the flag
            // keeps its previous value.
            if (this._viewModel.IsEmailVisible)
            {
                this.EmailValidator();    
            }
            else if (this._viewModel.IsMobileVisibie)
            {
                this.MobileValidator();
            }

            // The flag is static, so its value is shared by every instance and survives from one
            // press to the next.
            if (!_isInvalidField && !string.IsNullOrEmpty(this._viewModel.CaptchaText))
            {
                _isInvalidField = false;
            }

            // Send recover password request only if the fields are valid
            if (!_isInvalidField)
            {
                if (this._doneButton != null)
                {
                    // The button is disabled to block a second submit while the request is
                    // pending. UpdateBinding or InitializeApplicationBar turns it back on.
                    this._doneButton.IsEnabled = false;
                }

                this.SendRecoverPasswordRequest();
            }
        }

        /// <summary>
        ///     Send recovery request to server.
        /// </summary>
        private void SendRecoverPasswordRequest()
        {
            this._viewModel.RecoverPasswordCompleted += this.RecoverPasswordResponseHandler;
            Logger.Log(this, "Start : Use case : Don't know my password");
            // Send recover password request
            this._viewModel.RecoverPassword();
        }

        /// <summary>
        ///     Shows the password recovery success or failure screen.
        /// </summary>
        /// <param name="data">Error data regarding password recovery success or failure.</param>
        private void RecoverPasswordResponseHandler(ErrorData data)
        {
            // The handler is detached first, so each request gets exactly one response.
            // SendRecoverPasswordRequest subscribes it again for every send.
            this._viewModel.RecoverPasswordCompleted -= this.RecoverPasswordResponseHandler;

            // The completion event may be raised off the UI thread, so all control and app-bar
            // changes are marshalled through the dispatcher.
            this.Dispatcher.BeginInvoke(() =>
                {
                    if (data != null)
                    {
                        // An out-of-memory error closes the whole container instead of showing an
                        // in-page error.
                        if (data != null && data.ErrorCode.Equals("Device out of memory"))
                        {
                            this._parent.Close(true);
                            return;
                        }

                        // Network and unknown errors keep the entered values and only recompute
                        // the done button. Captcha, format and invalid address or number errors
                        // clear the typed captcha and fetch a new image. Sending failures leave
                        // the screen. Any other code resets the view model's UI state.
                        switch (data.ClientErrorCode())
                        {
                            case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                            case ErrorStatus.E_S_NETWORK_FAILURE:
                            case ErrorStatus.E_UNKNOWN_ERROR:
                                this.UpdateBinding();
                                break;
                            case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                            case ErrorStatus.E_CAPTCHA_ERROR:
                            case ErrorStatus.E_SERVICETAG_ERROR:
                                this.CaptchaText.Text = string.Empty;
                                this.RetrieveCaptcha();
                                break;
                            case ErrorStatus.E_SMS_SENDING_FAILED:
                            case ErrorStatus.E_EMAIL_SENDING_FAILED:
                                this._parent.GoBack(false);
                                break;
                            case ErrorStatus.E_INVALID_EMAIL_ADDRESS:
                            case ErrorStatus.E_INAVLID_PHONE_NUMBER:
                                this.CaptchaText.Text = string.Empty;
                                this.RetrieveCaptcha();
                                break;
                            default:
                                this._viewModel.ResetUiElements(false, true);
                                break;
                        }
                    }
                    else
                    {
                        Logger.Log(this, "Finish : Use case : Don't know my password");
                        SystemTray.SetBackgroundColor(this._parent, (Color)this.Resources["PhoneChromeColor"]);
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        this.FullContent.Visibility = Visibility.Collapsed;
                        this.HelpMessageGrid.Visibility = Visibility.Visible;
                        this._parent.ApplicationBar.IsVisible = false;
                    }
                });
        }

        /// <summary>
        ///     Called when cancel button is clicked
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            this._parent.GoBack(false);
        }

        /// <summary>
        ///     Called when user clicks on ok button on the message grid
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            this._parent.GoBack(false);
        }

        /// <summary>
        /// Called when email or mobile textbox gets focus
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnEmailOrMobileGotFocus(object sender, RoutedEventArgs e)
        {
            this.CheckFocus();

            if (FocusManager.GetFocusedElement() as TextBox != null)
            {
                ActivateScrollBar();
            }

            // Zero means no field has been measured yet, so the viewer's height is left as it is.
            if (scrollHeight != 0)
            {
                this.scrollViewer.Height = scrollHeight;
            }
        }

        /// <summary>
        /// Called when email or mobile textbox loses focus
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnEmailOrMobileLostFocus(object sender, RoutedEventArgs e)
        {
            this.CheckFocus();

            if (string.IsNullOrEmpty(this._viewModel.FocussedFieldName))
            {
                DeActivateScrollBar();
            }
            this.LayoutRoot.UpdateLayout();

            if (this.scrollViewer.ExtentHeight >= this._parent.pageHeightAsPerResolution - 15)
            {
                this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            // Unlike DeActivateScrollBar, this always restores the full page height, even when
            // another text box is taking focus.
            this.scrollViewer.Height = this._parent.pageHeightAsPerResolution;
         }

        /// <summary>
        ///  validate the user email.
        /// </summary>
        private void EmailValidator()
        {
            if (!string.IsNullOrEmpty(this._viewModel.Email))
            {
                var result = this._validationUtils.ValidateText(this._viewModel.Email, TextType.Email);

                // ValidateText reports success with the literal string "Success". Any other value
                // counts as invalid.
                if (result != "Success")
                {
                    NacLogger.Log("use_emerrstpwd", null);
                    MessageBox.Show(StringLibrary.A104, StringLibrary.A103, MessageBoxButton.OK);
                    _isInvalidField = true;
                }
                else
                {
                    _isInvalidField = false;
                }
            }
        }

        /// <summary>
        ///  validate the user mobile.
        /// </summary>
        private void MobileValidator()
        {
            if (!string.IsNullOrEmpty(this._viewModel.Mobile))
            {
                // Numbers shorter than 9 characters are rejected before the full mobile check
                // runs. Both failures show the same message.
                if (this._viewModel.Mobile.Length < 9)
                {
                    NacLogger.Log("use_merrstpwd", null);
                    MessageBox.Show(StringLibrary.A106, StringLibrary.A105, MessageBoxButton.OK);
                    _isInvalidField = true;
                }
                else
                {
                    var result = this._validationUtils.ValidateMobile(this._viewModel.Mobile);

                    if (result != "Success")
                    {
                        NacLogger.Log("use_merrstpwd", null);
                        MessageBox.Show(StringLibrary.A106, StringLibrary.A105, MessageBoxButton.OK);
                        _isInvalidField = true;
                    }
                    else
                    {
                        _isInvalidField = false;
                    }
                }
            }
        }

        /// <summary>
        ///     Check the current focused element and notify to viewmodel
        /// </summary>
        private void CheckFocus()
        {
            var userControl = FocusManager.GetFocusedElement() as TextBox;

            if (userControl != null)
            {
                // The TextBox name is stored so HandleUiReloaded can compare it with Email.Name
                // and Mobile.Name.
                this._viewModel.FocussedFieldName = userControl.Name;
            }
            else
            {
                this._viewModel.FocussedFieldName = string.Empty;
            }
        }

        /// <summary>
        /// Resets the scroll viewer when no text box has focus
        /// </summary>
        private void DeActivateScrollBar()
        {
            // The check is deferred because, while focus is still moving, GetFocusedElement can
            // still return the old text box. The layout is only reset if no text box holds focus
            // once the move has settled.
            this.Dispatcher.BeginInvoke(() =>
            {
                if (FocusManager.GetFocusedElement() as TextBox == null)
                {
                    this.scrollViewer.ScrollToVerticalOffset(0);
                    this.LayoutRoot.UpdateLayout();

                    if (this.scrollViewer.ExtentHeight >= this._parent.pageHeightAsPerResolution - 15)
                    {
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    }

                    this.scrollViewer.Height = this._parent.pageHeightAsPerResolution;
                }
            });
        }

        /// <summary>
        /// Enable the Scroll bar
        /// </summary>
        private void ActivateScrollBar()
        {
            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            var focusedTextBox = FocusManager.GetFocusedElement() as TextBox;

            // Any focused text box other than Email or Mobile is treated as the captcha box. That
            // branch measures CaptchaText and uses the separate password-field minimum height.
            if (focusedTextBox.Name == "Email" || focusedTextBox.Name == "Mobile")
            {
                var transform = focusedTextBox.TransformToVisual(this.scrollViewer);
                // The Email margin and size are used for both Email and Mobile, since only one of
                // the two grids is visible at a time. The extra 30 units add room below the field.
                var rect = transform.TransformBounds(new Rect(new Point(this.Email.Margin.Left, this.Email.Margin.Top + 30), this.Email.RenderSize));
                // This value is kept so OnEmailOrMobileGotFocus can reapply it when focus moves
                // between text boxes.
                this.scrollHeight = rect.Bottom;

                if ((this.scrollViewer.ExtentHeight - this._parent.pageHeightAsPerResolution) > 0)
                {
                    this.scrollViewer.MinHeight = this._parent.minScrollHeightOnUserFieldFocus;
                    // When the content is taller than the page, the height is shrunk by the
                    // overflow so the field's bottom edge stays above the keyboard. For example, a
                    // field bottom of 500, an extent of 900 and a page of 800 give a height of
                    // 400, though never less than the MinHeight set just above.
                    this.scrollViewer.Height = this.scrollHeight - scrollViewer.ExtentHeight + this._parent.pageHeightAsPerResolution;
                }
                else
                {
                    this.scrollViewer.Height = this.scrollHeight;
                }

                // The scroll reset is deferred so it runs after the new height has been laid out.
                this.Dispatcher.BeginInvoke(() => this.scrollViewer.ScrollToVerticalOffset(0));
            }
            else
            {
                var transform = this.CaptchaText.TransformToVisual(this.scrollViewer);
                var rect = transform.TransformBounds(new Rect(new Point(this.CaptchaText.Margin.Left, this.CaptchaText.Margin.Top), this.CaptchaText.RenderSize));
                this.scrollHeight = rect.Bottom;

                if ((this.scrollViewer.ExtentHeight - this._parent.pageHeightAsPerResolution) > 0)
                {
                    this.scrollViewer.MinHeight = this._parent.minScrollHeightOnPasswordFieldFocus;
                    this.scrollViewer.Height = this.scrollHeight - scrollViewer.ExtentHeight + this._parent.pageHeightAsPerResolution;
                }
                else
                {
                    this.scrollViewer.Height = this.scrollHeight;
                }
            }
        }

        /// <summary>
        ///     Handles the KeyboardDeployedChanged event of the DeviceStatus class.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnKeyboardDeployedChanged(object sender, EventArgs e)
        {
            if (DeviceStatus.IsKeyboardDeployed)
            {
                // When the keyboard appears, the reset is queued through the dispatcher.
                // DeActivateScrollBar queues its own work again, so the focus check runs two
                // dispatcher passes later.
                this.Dispatcher.BeginInvoke(this.DeActivateScrollBar);
            }
        }

        /// <summary>
        ///     Handles the KeyUp event of the CaptchaText control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private void OnTextKeyUp(object sender, KeyEventArgs e)
        {
            //e.key value 3 indicate Enter key which we use for done button
            if (e.Key == Key.Enter)
            {
                // Enter on any of the three boxes moves focus away, which dismisses the keyboard
                // and commits the binding. It does not submit the request.
                this._parent.Focus();
            }
        }

        /// <summary>
        ///     To refresh the captcha image.
        /// </summary>
        internal void RetrieveCaptcha()
        {
            // This is a programmatic refresh. The null sender and args are never read by the
            // handler.
            this.OnRefreshCaptchaClick(null, null);
        }

        /// <summary>
        ///     Handles the RefreshCaptchaClick event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnRefreshCaptchaClick(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.IsEmailVisible)
            {
                NacLogger.Log("use_captapstpwde", null);
            }
            else
            {
                NacLogger.Log("use_captapstpwdm", null);
            }

            if (this._doneButton != null)
            {
                this._doneButton.IsEnabled = false;
            }

            this._viewModel.ProgressBarMessage = StringLibrary.A187;
            // The typed captcha is cleared because it cannot match the new image. Together with
            // the disabled done button, this keeps a send from going out until the user types
            // again.
            this._viewModel.CaptchaText = string.Empty;
            // The handler detaches itself on completion. Each refresh therefore adds one
            // subscription, and that subscription is removed when the captcha result arrives.
            this._viewModel.RetrieveCaptchaCompleted += this.OnRetrieveCaptchaCompleted;
            this._viewModel.RetrieveCaptcha();
        }

        /// <summary>
        ///     Called when retrieve captcha is completedd
        /// </summary>
        /// <param name="error">Error regarding success or failure case</param>
        private void OnRetrieveCaptchaCompleted(ErrorData error)
        {
            this._viewModel.RetrieveCaptchaCompleted -= this.OnRetrieveCaptchaCompleted;

            // Captcha results, including success (a null error), are forwarded to whoever
            // subscribed to CaptchaError. With no subscriber, the result is dropped.
            if (this.CaptchaError != null)
            {
                this.CaptchaError(error);
            }
        }

        /// <summary>
        /// Updates binding when text is changed in email/mobile/captcha control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            this.UpdateBinding();
        }

        /// <summary>
        ///     Updates the focussed field binding.
        /// </summary>
        private void UpdateBinding()
        {
            // TextChanged fires before a TwoWay TextBox binding normally pushes its value, which
            // happens on lost focus. The source is pushed here so the view-model checks below see
            // the current text.
            BindingExpression bindingExpression = null;
            TextBox userControl = FocusManager.GetFocusedElement() as TextBox;

            if (userControl != null)
            {
                bindingExpression = userControl.GetBindingExpression(TextBox.TextProperty);
            }

            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }

            // Enable done button only if conditions are met
            if (this._doneButton != null)
            {
                // Done is enabled when either the e-mail or the mobile field is filled, plus the
                // captcha. This is the same rule InitializeApplicationBar applies.
                this._doneButton.IsEnabled = (!string.IsNullOrEmpty(this._viewModel.Email) || !string.IsNullOrEmpty(this._viewModel.Mobile)) && !string.IsNullOrEmpty(this._viewModel.CaptchaText);
            }
        }

        /// <summary>
        ///     Adjust various font size based on resolution
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            var resHelper = new ResolutionHelper();
            if (resHelper.IsFullHD)
            {
                // On full-HD screens the text is scaled to 80 percent. For example, a size of 20
                // becomes 16.
                this.NokiaAccountTitle2.FontSize *= 0.8;
                this.SetPasswordEmailContent.FontSize *= 0.8;
                this.textBlock1.FontSize *= 0.8;
                this.SetPasswordMobileContent.FontSize *= 0.8;
                this.MobileLabel.FontSize *= 0.8;
                this.MobileHintLabel.FontSize *= 0.8;
                this.SecurityCheckTitle.FontSize *= 0.8;
                this.textBlock5.FontSize *= 0.8;
                this.textBlock2.FontSize *= 0.8;
            }
        }

        #endregion Event Handler

        #region Event

        /// <summary>
        ///     The delegate for handling the CaptchaNetworkError event
        /// </summary>
        /// <param name="data">Error data regarding success or failure case</param>
        internal delegate void CaptchaNetworkErrorHandler(ErrorData data);

        /// <summary>
        ///     This event is used to notify captcha network error status
        /// </summary>
        internal event CaptchaNetworkErrorHandler CaptchaError;

        #endregion Event
    }
}
