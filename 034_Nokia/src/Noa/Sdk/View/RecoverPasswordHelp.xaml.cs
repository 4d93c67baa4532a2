/*
 * A password-recovery help card that lets the user choose email or mobile as the recovery route,
 * and shares its view model and screen chrome with a host ContainerPage. The constructor takes the
 * recover-password view model from the parent's MasterViewModel and makes it the data context.
 * Choosing a radio button raises CaptchaDownloadStarted, shows the matching input, subscribes a
 * one-shot completion handler and asks the view model for a captcha. That handler then moves the
 * parent to the RecoverPassword view, closes the parent, or raises CancelButtonClick, depending on
 * the error data it receives.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using System.Windows.Media;
using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    #region RecoverPasswordHelp

    /// <summary>
    /// User Interface to provide Recover Password Help Card
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "There is no HuManageable resource")]
    internal partial class RecoverPasswordHelp : UserControl
    {
        #region Class Fields

        #region Constant Fields

        private const int ScrollViewerPadding = 50;

        #endregion Constant Fields

        #region ReadOnly Fields

        /// <summary>
        /// Set only when the parent's data context is a MasterViewModel; ResetUiElements and the
        /// radio handlers assume it was set.
        /// </summary>
        private readonly RecoverPasswordViewModel _viewModel;
        private readonly ContainerPage _parent;
        private readonly RecoverPassword _objRecoverPassword;

        #endregion ReadOnly Fields

        #endregion Class Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the RecoverPasswordHelp class.
        /// </summary>
        /// <param name="parent">Parent Page to Set Application Bar Properties</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validation done")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal RecoverPasswordHelp(ContainerPage parent)
        {
            InitializeComponent();

            _parent = parent;
            _objRecoverPassword = new RecoverPassword(_parent);

            var masterViewModel = parent.DataContext as MasterViewModel;
            // The data context and the field refer to the same instance, so XAML bindings and
            // code-behind calls act on one view model.
            if (masterViewModel != null)
                DataContext = _viewModel = masterViewModel.RecoverPasswordInfo;

            AdjustFontSizeBasedOnResolution();
        }

        #endregion Construction

        #region Events Part

        #region Public and Protected Custom Events

        #region Delegates

        internal delegate void CancelClickEventHandler();

        /// <summary>
        /// The flag tells listeners whether the email option (true) or the mobile option (false)
        /// started the download.
        /// </summary>
        internal delegate void CaptchaDownloadEventHandler(bool isEmailFieldUsed);

        #endregion Delegates

        internal event CancelClickEventHandler CancelButtonClick;

        internal event CaptchaDownloadEventHandler CaptchaDownloadStarted;

        #endregion Public and Protected Custom Events

        #region Event Handling Methods

        /// <summary>
        /// Invoke when page reloaded
        /// </summary>
        internal void HandleUiReloaded()
        {
            // The app bar and system tray belong to the host page, not this control, so they are
            // set again each time this view is reloaded: the bar is hidden and the tray takes the
            // theme's background and foreground colors.
            _parent.ApplicationBar.IsVisible = false;
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        /// <summary>
        /// Clears the latest error messages and enables/disable the buttons
        /// </summary>
        internal void ResetUiElements()
        {
            // Both flags are passed straight to the view model, which defines what they reset.
            _viewModel.ResetUiElements(true, false);
        }

        /// <summary>
        /// Triggered when Cancel Button clicked
        /// </summary>
        /// <param name="sender">Cancel Button</param>
        /// <param name="e">The event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Raising only when there is a subscriber avoids a NullReferenceException when no host
            // is listening.
            if (CancelButtonClick != null)
            {
                CancelButtonClick();
            }
        }

        /// <summary>
        /// Event Handler for Error in Retrieve Captcha
        /// </summary>
        /// <param name="data">Error Data</param>
        private void RetrieveCaptchaCompletedErrorHandler(ErrorData data)
        {
            // Unsubscribes first so each captcha request gets exactly one response; the radio
            // handlers subscribe again before every request, so a handler left attached would run
            // again on the next completion.
            _viewModel.RetrieveCaptchaCompleted -= RetrieveCaptchaCompletedErrorHandler;
            // Null error data is treated as success, and the parent switches to the
            // RecoverPassword view.
            if (data == null)
            {
                _parent.UpdateView(NoaUiInternal.RecoverPassword);
            }
            else
            {
                // An out-of-memory error closes the whole container page; every other error
                // behaves like a cancel and raises CancelButtonClick.
                if (data!=null && data.ErrorCode.Equals("Device out of memory"))
                {
                    _parent.Close(true);
                }
                else
                {
                    if (CancelButtonClick != null)
                    {
                        CancelButtonClick();
                    }

                }
            }
        }

        /// <summary>
        /// Loading the Page
        /// </summary>
        /// <param name="sender">Recover Password Help page.</param>
        /// <param name="e">The event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        private void OnPageLoad(object sender, RoutedEventArgs e)
        {
            _parent.ApplicationBar.IsVisible = false; // No need for Upper Right Back Button
        }

        /// <summary>
        /// On chaning to email option
        /// </summary>
        /// <param name="sender">Email option.</param>
        /// <param name="e">The event data.</param>
        private void OnRadioButton_Email_Checked(object sender, RoutedEventArgs e)
        {
            CaptchaDownloadStarted(true);
            // The visibility flags are set before the request, so the email input shows while the
            // captcha is fetched.
            _viewModel.IsEmailVisible = true;
            _viewModel.IsMobileVisibie = false;
            // Paired with the unsubscribe at the top of the completion handler; this keeps one
            // subscription per request.
            _viewModel.RetrieveCaptchaCompleted += RetrieveCaptchaCompletedErrorHandler;
            _viewModel.RetrieveCaptcha();
        }

        /// <summary>
        /// On chaning to mobile option
        /// </summary>
        /// <param name="sender">Mobile option.</param>
        /// <param name="e">The event data.</param>
        private void OnRadioButton_Message_Checked(object sender, RoutedEventArgs e)
        {
            // Passes false to tell listeners the mobile option was chosen, mirroring the true sent
            // by the email handler.
            CaptchaDownloadStarted(false);
            _viewModel.IsEmailVisible = false;
            _viewModel.IsMobileVisibie = true;
            _viewModel.RetrieveCaptchaCompleted += RetrieveCaptchaCompletedErrorHandler;
            _viewModel.RetrieveCaptcha();
        }
        
        private void AdjustFontSizeBasedOnResolution()
        {
            ResolutionHelper rhelper = new ResolutionHelper();
            if (rhelper.IsFullHD)
            {              
            }
        }
        #endregion Event Handling Methods

        #endregion Events Part
    }

    #endregion RecoverPasswordHelp
}
