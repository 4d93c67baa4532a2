/*
 * Base view model for dialogs. It turns authentication results and error states into a
 * MessageBoxInfo, keeps that info for the view, and wraps its button actions so that a button
 * press reports navigation analytics. ShowGarvaToError(AuthResult) maps an auth status to an
 * ErrorState and builds an error code. ShowGarvaToError(ErrorState) can override that state when
 * the device is offline or its clock is wrong, then fills in the title, text and subpage and calls
 * ShowDialog. ShowDialog records an id made from the title and body, and IsDialogCurrentlyShowing
 * matches against that id until CloseDialog clears it. Services are resolved from the Mvx
 * container on every property access and are not stored.
 */
namespace Nokia.Music.ViewModels.Dialogs
{
    using System;
    using System.Threading.Tasks;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Analytics.Collectors;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Features.Utilities.Timers;
    using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
    using Nokia.Music.Strings;
    using Nokia.Music.Types;

    /// <summary>
    /// Base class for the dialogs
    /// </summary>
    public abstract class BaseDialogViewModel : MvxViewModel, IErrorDisplayer
    {
        /// <summary>
        /// Id of the dialog last passed to ShowDialog, built by CreateUniqueDialogId. It is null
        /// before the first dialog and empty after CloseDialog.
        /// </summary>
        private string _currentShownMessageBox;

        #region Properties

        /// <summary>
        /// Resolved from the container on each access. The other service properties below work the
        /// same way.
        /// </summary>
        private IErrorLogStore ErrorLogStore
        {
            get { return Cirrious.CrossCore.Mvx.Resolve<IErrorLogStore>(); }
        }

        /// <summary>
        /// Gets the navigation analytics collector
        /// </summary>
        public INavigationAnalyticsCollector NavigationAnalyticsCollector
        {
            get { return Cirrious.CrossCore.Mvx.Resolve<INavigationAnalyticsCollector>(); }
        }

        /// <summary>
        /// Gets details about the device.
        /// </summary>
        public IDeviceDetails DeviceDetails
        {
            get { return Cirrious.CrossCore.Mvx.Resolve<IDeviceDetails>(); }
        }

        /// <summary>
        /// Gets an interface which allows the launching of tasks
        /// </summary>
        public ITaskLauncher TaskLauncher
        {
            get { return Cirrious.CrossCore.Mvx.Resolve<ITaskLauncher>(); }
        }

        /// <summary>
        /// Gets or sets the message box info.
        /// </summary>
        public MessageBoxInfo MessageBoxInfo { get; set; }

        /// <summary>
        /// Gets or sets the combined body of the message (with the suggested actions).
        /// </summary>
        public string CombinedMessageBody { get; protected set; }

        /// <summary>
        /// Gets or sets the context
        /// </summary>
        public object Context { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Displays a dialog based on the supplied dialog parameters.
        /// </summary>
        /// <param name="messageBoxInfo">Holds the dialog message box information.</param>
        public virtual void ShowDialog(MessageBoxInfo messageBoxInfo)
        {
            // The error code is added to the log line only when SourceTag is set.
            Logger.Info(this, "ShowDialog '{0}' {1}", messageBoxInfo.MessageTitle, messageBoxInfo.SourceTag == null ? string.Empty : "ErrorCode: " + messageBoxInfo.SourceTag);
            // Overwrites any earlier id, so only the most recent dialog is tracked.
            this._currentShownMessageBox = CreateUniqueDialogId(messageBoxInfo);

            this.MessageBoxInfo = messageBoxInfo;
            // Only dialogs that carry an analytics subpage get their actions wrapped; other
            // dialogs keep their button actions as given. Both the positive and the negative side
            // are passed through, whether or not that button has a label.
            if(this.MessageBoxInfo.SubPageName.HasValue)
            {
                this.SetupMessageBoxAction(true);
                this.SetupMessageBoxAction(false);
            }
        }

        /// <summary>
        /// Shows the garvato error.
        /// </summary>
        /// <param name="errorState">The error state.</param>
        /// <param name="errorCode">The error code for looking it up in the database.</param>
        /// <param name="onAction">The action to perform on dialog dismissal</param>
        /// <param name="stayOnCurrentPage">if set to <c>true</c> [stay on current page].</param>
        public void ShowGarvaToError(ErrorState errorState, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false)
        {
            // The offline check runs before the clock check, so a wrong device date wins. For
            // example, a GeneralServerError reported while offline with a bad clock ends up as
            // InvalidSSLCertificateDate.
            if (!this.HasNetworkConnection())
            {
                //cater for race condition
                errorState = ErrorState.NetworkIssueNoConnection;
            }

            if (ServerTime.UtcNow.IsCurrentDateIncorrect())
            {
                errorState = ErrorState.InvalidSSLCertificateDate;
            }

            MessageBoxInfo messageBoxInfo;
            // Each case chooses the title, text and analytics subpage. Any state not listed throws
            // ArgumentOutOfRangeException before a dialog is built.
            switch (errorState)
            {
                case ErrorState.NetworkIssueNoInternetConnection:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_NetworkIssueErrorTitle,
                                            Translation.C_NetworkIssueErrorText,
                                            NavigationSubPage.PageErrorNetworkIssue);
                    }
                    break;

                case ErrorState.NetworkIssueNoConnection:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_NetworkUnavailableErrorTitle,
                                            Translation.C_NetworkUnavailableErrorText,
                                            NavigationSubPage.PageErrorNetworkUnavailable);

                        // The settings button appears only when the overridable
                        // NetworkErrorIncludesSettingsButton returns true, which it does here. Its
                        // navigation control makes SetupMessageBoxAction wrap its action for
                        // analytics.
                        if (this.NetworkErrorIncludesSettingsButton())
                        {
                            messageBoxInfo.NegativeButtonLabel = Translation.C_Settingsbutton;
                            messageBoxInfo.NegativeButtonAction = (result) =>
                            {
                                this.TaskLauncher.LaunchSettings();
                            };

                            messageBoxInfo.NegativeNavigationControl = NavigationControl.DialogSettings;
                        }
                        // Only this case uses the stayOnCurrentPage argument. DiskFull sets the
                        // flag to true, and the other cases do not set it.
                        messageBoxInfo.StayOnCurrentPage = stayOnCurrentPage;
                    }                    
                    break;

                case ErrorState.GeneralServerError:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_ServiceErrorTitle,
                                            Translation.C_ServiceErrorText,
                                            NavigationSubPage.PageErrorServiceError);
                    }
                    break;

                case ErrorState.InvalidSSLCertificateDate:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_SecureConnectionErrorTitle,
                                            Translation.C_SecureConnectionErrorText,
                                            NavigationSubPage.PageErrorNetworkIssue);
                    }
                    break;

                case ErrorState.DiskFull:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_DiskFullErrorTitle,
                                            Translation.C_DownloadErrorDiskFullBody,
                                           NavigationSubPage.PageErrorDownloadDiskFull)
                                            { StayOnCurrentPage = true };                        
                    }
                    break;

                case ErrorState.Unexpected:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_UnexpectedErrorTitle,
                                            string.Format(Translation.C_UnexpectedErrorText, errorCode ?? string.Empty),
                                            NavigationSubPage.PageErrorUnexpected);

                        // The log write runs on the thread pool, together with the logger's
                        // current content. The dialog does not wait for it, and nothing here
                        // observes a failure in it.
                        Task.Run(() => this.ErrorLogStore.LogInfoAsync(
                                                    "Unexpected error: " + errorCode,
                                                    ErrorCategory.UnexpectedErrorMessage,
                                                    Logger.LoggerInstance.GetContent()));
                    }
                    break;

                case ErrorState.InvalidMix:
                    {
                        messageBoxInfo = new MessageBoxInfo(
                                            Translation.C_InvalidMixErrorTitle,
                                            string.Format(Translation.C_InvalidMixErrorBody, errorCode ?? string.Empty),
                                            NavigationSubPage.PageErrorInvalidMix);
                    }
                    break;

                case ErrorState.Unauthorized:
                    // This error uses the account details settings page as its analytics subpage.
                    messageBoxInfo = new MessageBoxInfo(
                                        Translation.C_AuthorisationErrorTitle,
                                        Translation.C_AuthorisationErrorText,
                                        NavigationSubPage.SettingsAccountDetailsPage);
                    break;

                case ErrorState.AuthenticationFailed:
                    messageBoxInfo = new MessageBoxInfo(
                                        Translation.C_AuthenticationFailedTitle,
                                        Translation.C_AuthenticationFailedText,
                                        NavigationSubPage.PageErrorAuthenticationFailed);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("errorState", errorState, "Unknown PlayerErrorState");
            }

            // Every dialog built here gets an OK button, which runs the caller's onAction
            // (possibly null) and carries the DialogOk control. ShowDialog therefore wraps the
            // positive action whenever a subpage is set.
            messageBoxInfo.PositiveButtonLabel = Translation.C_OkButton;
            messageBoxInfo.PositiveButtonAction = onAction;
            messageBoxInfo.PositiveNavigationControl = NavigationControl.DialogOk;
            // The error code becomes SourceTag, which ShowDialog logs and the analytics wrapper
            // reports.
            messageBoxInfo.SourceTag = errorCode;

            Logger.Debug(this, "Showing error dialog. Error State: {0}. Error code: {1}", errorState, errorCode);

            this.ShowDialog(messageBoxInfo);
        }

        /// <summary>
        /// Determines whether the message box is currently present on the user's screen.
        /// </summary>
        /// <param name="messageBoxInfo">The dialog to look for.</param>
        /// <returns>True if it is showing.</returns>
        protected bool IsDialogCurrentlyShowing(MessageBoxInfo messageBoxInfo)
        {
            // Compares by title plus body, so two different MessageBoxInfo objects with the same
            // text count as the same dialog.
            return this._currentShownMessageBox == CreateUniqueDialogId(messageBoxInfo);
        }

        private static string CreateUniqueDialogId(MessageBoxInfo messageBoxInfo)
        {
            // The title and body are joined with no separator between them.
            return messageBoxInfo.MessageTitle + messageBoxInfo.MessageBody;
        }

        private bool HasNetworkConnection()
        {
            // Any connection type other than None counts as connected. Nothing is checked beyond
            // the reported type.
            return this.DeviceDetails.NetworkConnectionType != ConnectionType.None;
        }

        /// <summary>
        /// Determines whether the message box does not have positive and negative navigation controls
        /// </summary>
        /// <returns>True when they are not set, otherwise false</returns>
        protected bool MessageBoxDoesNotHavePositiveAndNegativeNavigationControl()
        {
            // Reads the current MessageBoxInfo, so it throws NullReferenceException if it is
            // called before a dialog is shown or the property is set.
            return 
                !this.MessageBoxInfo.PositiveNavigationControl.HasValue
                && !this.MessageBoxInfo.NegativeNavigationControl.HasValue;
        }

        /// <summary>
        /// Consolidates logic for registering and ending page when the SubPageName has a value
        /// </summary>
        protected void RegisterEndPointIfSubPageHasValue()
        {
            // Does nothing when the dialog has no subpage. Otherwise it registers the subpage and
            // ends the analytics trail in one step.
            if (this.MessageBoxInfo.SubPageName.HasValue)
            {
                this.NavigationAnalyticsCollector.RegisterSubPage(this.MessageBoxInfo.SubPageName.Value);
                this.NavigationAnalyticsCollector.RegisterEndPoint();
            }
        }

        /// <summary>
        /// Wraps one button's action when that button has a navigation control or the dialog stays
        /// on the current page. The wrapped action reports the subpage, source tag and control to
        /// analytics before running the original action.
        /// </summary>
        private void SetupMessageBoxAction(bool positiveAction)
        {
            var existingAction = positiveAction ? this.MessageBoxInfo.PositiveButtonAction
                                                    : this.MessageBoxInfo.NegativeButtonAction;

            var navControl = positiveAction ? this.MessageBoxInfo.PositiveNavigationControl
                                                : this.MessageBoxInfo.NegativeNavigationControl;
            if (navControl.HasValue || this.MessageBoxInfo.StayOnCurrentPage)
            {
                Action<MessageBoxResult> existingActionCopy = existingAction;
                Action<MessageBoxResult> newAction = (result) =>
                {
                    // The lambda reads this.MessageBoxInfo when the button is pressed, not when it
                    // is wrapped. If another dialog has been shown since, that dialog's subpage
                    // and tag are reported. navControl, by contrast, is captured at wrapping time.
                    if (this.MessageBoxInfo.SubPageName.HasValue)
                    {
                        this.NavigationAnalyticsCollector.RegisterSubPage(this.MessageBoxInfo.SubPageName.Value);
                    }
                    if (this.MessageBoxInfo.SourceTag != null)
                    {
                        this.NavigationAnalyticsCollector.RegisterSourceTag(this.MessageBoxInfo.SourceTag);
                    }
                    if (navControl.HasValue)
                    {
                        this.NavigationAnalyticsCollector.RegisterControl(navControl.Value);
                    }
                    this.NavigationAnalyticsCollector.RegisterEndPoint();
                };

                // The combined delegate runs newAction first and then the original. When the
                // original is null the result is just newAction, so a button with no action still
                // reports analytics.
                existingAction = newAction + existingActionCopy;
            }

            // The action is written back even when nothing was wrapped, which leaves it unchanged.
            if (positiveAction)
            {
                this.MessageBoxInfo.PositiveButtonAction = existingAction;
            }
            else
            {
                this.MessageBoxInfo.NegativeButtonAction = existingAction;
            }
        }

        public virtual void CloseDialog()
        {
            // Clears the recorded id, so IsDialogCurrentlyShowing then returns false for any
            // dialog whose id is not empty.
            this._currentShownMessageBox = string.Empty;
        }

        /// <summary>
        /// Derived dialogs can override this to leave the settings button off the no-connection
        /// error.
        /// </summary>
        protected virtual bool NetworkErrorIncludesSettingsButton()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Shows the garvato error.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="onAction">The action to perform on dialog dismissal</param>
        /// <param name="stayOnCurrentPage">if set to <c>true</c> [stay on current page].</param>
        public void ShowGarvaToError(AuthResult result, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false)
        {
            // Maps each auth status to an ErrorState and forwards it. A status not listed here
            // falls through, and no dialog is shown. The offline and clock checks can still
            // override the mapped state.
            switch (result.Status)
            {
                case AuthStatus.FailedNetworkUnavailableNoAccessTokenAvailable:
                    this.ShowGarvaToError(ErrorState.NetworkIssueNoConnection, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;

                case AuthStatus.FailedNetworkIssueNetworkCommunicationError:
                    this.ShowGarvaToError(ErrorState.NetworkIssueNoInternetConnection, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;

                case AuthStatus.InvalidSslCertificateDate:
                    this.ShowGarvaToError(ErrorState.InvalidSSLCertificateDate, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;

                case AuthStatus.FailedServerCommunicationError:
                    this.ShowGarvaToError(ErrorState.GeneralServerError, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;

                case AuthStatus.HandledServerSideError:
                    // The failure is logged in the background with the logger's content. The
                    // dialog is chosen without waiting for the log write.
                    Task.Run(async () => await Cirrious.CrossCore.Mvx.Resolve<IErrorLogStore>().LogInfoAsync("Authentication failed", ErrorCategory.ApiException, Logger.LoggerInstance.GetContent(100)));

                    // An error code from the result selects the unexpected-error dialog, which
                    // shows the code in its text. Without a code, the general server error is
                    // shown.
                    if(result.ErrorCode != null)
                    {
                        this.ShowGarvaToError(ErrorState.Unexpected, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);                        
                    }
                    else
                    {
                        this.ShowGarvaToError(ErrorState.GeneralServerError, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    }
                    break;

                case AuthStatus.Unauthorized:
                    this.ShowGarvaToError(ErrorState.Unauthorized, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;

                case AuthStatus.AuthenticationFailed:
                    this.ShowGarvaToError(ErrorState.AuthenticationFailed, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
            }
        }

        /// <summary>
        /// With prefix "Login" and result code "17", this returns "Login_17". Without a result code
        /// the prefix is returned unchanged, and it may be null.
        /// </summary>
        private static string CreateAuthErrorCode(AuthResult result, string codePrefix)
        {
            if (result.ErrorCode != null)
            {
                return string.Format("{0}_{1}", codePrefix, result.ErrorCode);
            }

            return codePrefix;
        }
    }
}
