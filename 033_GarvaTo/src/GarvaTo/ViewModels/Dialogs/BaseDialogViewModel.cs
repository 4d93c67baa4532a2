/*
 * Base class for dialog view models: it turns error states into MessageBoxInfo dialogs and wraps
 * their button actions with navigation analytics. The ErrorState overload of ShowGarvaToError
 * first replaces the requested state when there is no network or the system date is wrong. It then
 * picks a title, body and sub-page, adds an OK button carrying the caller's action and error code,
 * and passes the result to ShowDialog. ShowDialog stores the info and, when it names a sub-page,
 * wraps both button actions. The AuthResult overload maps authentication outcomes onto error
 * states, and services are resolved from the Mvx container on each property read.
 */
#define DEBUG
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Player;
using System.Diagnostics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Cirrious.CrossCore;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.ViewModels.Dialogs
{
	public abstract class BaseDialogViewModel : MvxViewModel, IMessageBoxDisplayer
	{
		/// <summary>
		/// Resolved from the container on every read, not cached; the same holds for the three
		/// properties below.
		/// </summary>
		private IErrorLogStore ErrorLogStore { get { return Mvx.Resolve<IErrorLogStore>(); } }
		public INavigationAnalyticsCollector NavigationAnalyticsCollector { get { return Mvx.Resolve<INavigationAnalyticsCollector>(); } }
        public IDeviceDetails DeviceDetails { get { return Mvx.Resolve<IDeviceDetails>(); } }
        public ITaskLauncher TaskLauncher { get { return Mvx.Resolve<ITaskLauncher>(); } }
    
		/// <summary>
		/// Set by ShowDialog and read by the button wrappers and analytics helpers; it is null
		/// after Clear.
		/// </summary>
		public MessageBoxInfo MessageBoxInfo { get; set; }

		public void Clear()
		{
			MessageBoxInfo = null;
		}

		public string CombinedMessageBody { get; protected set; }
		public string BottomMessageBody { get; protected set; }

		public object Context { get; set; }
		
		public virtual void ShowDialog(MessageBoxInfo messageBoxInfo)
		{
			// The log line appends the source tag only when one is set.
			Logger.Info(this, "ShowDialog '{0}' {1}", messageBoxInfo.MessageTitle, messageBoxInfo.SourceTag == null ? string.Empty : "ErrorCode: " + messageBoxInfo.SourceTag);

			MessageBoxInfo = messageBoxInfo;

		    // Analytics wrapping happens only when a sub-page is set; otherwise the button actions
		    // stay as given.
		    if (MessageBoxInfo.SubPageName.HasValue)
			{
				SetupMessageBoxAction(true);
				SetupMessageBoxAction(false);
			}
		}

        public void ShowGarvaToError(ErrorState errorState, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false)
        {	
			// No network connection?
			var playerErrorState = errorState;
			// The order matters: the network check runs first, and the date check can override its
			// result. Example: RemoteServiceError with no connection becomes NetworkUnavailable,
			// and with a past system date as well it becomes InvalidSecurityCertificate.
			// AutoOffline is exempt only from the network override.
			if (playerErrorState != ErrorState.AutoOffline && !HasNetworkConnection())
                playerErrorState = ErrorState.NetworkUnavailable;

            // System date set to the past!
            if (ServerTime.UtcNow.IsCurrentDateIncorrect())
                playerErrorState = ErrorState.InvalidSecurityCertificate;

            // Every case must assign messageBoxInfo; an unlisted state throws rather than showing nothing.
            MessageBoxInfo messageBoxInfo;

	        switch (playerErrorState)
	        {
		        case ErrorState.RemoteServiceError:
			        // Each case pairs a translated title and body with the sub-page that analytics
			        // later records.
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_NetworkIssueErrorTitle, 
				        Translation.C_NetworkIssueErrorText, 
				        NavigationSubPage.GenericErrorOverlay);
			        break;

		        case ErrorState.NetworkUnavailable:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_NetworkUnavailableErrorTitle,
				        Translation.C_NetworkUnavailableErrorText,
						NavigationSubPage.NoConnectivityOverlay);

			        // Subclasses can drop the settings button by overriding
			        // NetworkErrorIncludesSettingsButton.
			        if (NetworkErrorIncludesSettingsButton())
			        {
				        messageBoxInfo.NegativeButtonLabel = Translation.C_Settingsbutton;
				        messageBoxInfo.NegativeButtonAction = result => TaskLauncher.LaunchSettings();
                        messageBoxInfo.NegativeNavigationControl = NavigationControl.SettingsButton;
			        }

					// Only this case takes stayOnCurrentPage from the caller; DiskFull always
					// stays, and the others keep the MessageBoxInfo default.
					messageBoxInfo.StayOnCurrentPage = stayOnCurrentPage;
			        break;

		        case ErrorState.Forbidden:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_ServiceErrorTitle,
				        Translation.C_ServiceErrorText,
						NavigationSubPage.ForbiddenErrorOverlay);
			        break;

		        case ErrorState.InvalidSecurityCertificate:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_SecureConnectionErrorTitle,
				        Translation.C_SecureConnectionErrorText,
				        NavigationSubPage.GenericErrorOverlay);
			        break;

		        case ErrorState.DiskFull:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_DiskFullErrorTitle, 
				        Translation.C_DownloadErrorDiskFullBody,
						NavigationSubPage.DiskFullOverlay)
			        {
				        StayOnCurrentPage = true
			        };
			        break;

				case ErrorState.Playable:
					messageBoxInfo = new MessageBoxInfo(
						Translation.C_UnexpectedErrorTitle,
						Translation.C_ErrorNativePlayer,
						NavigationSubPage.UnexpectedErrorOverlay);

					// Logged in the background without awaiting; NativePlayer shows the same text
					// but logs nothing.
					Task.Run(() => ErrorLogStore.LogInfoAsync("Unexpected error: " + errorCode, ErrorCategory.Client));
					break;

				case ErrorState.NativePlayer:
					messageBoxInfo = new MessageBoxInfo(
						Translation.C_UnexpectedErrorTitle,
						Translation.C_ErrorNativePlayer,
						NavigationSubPage.UnexpectedErrorOverlay);
					break;

		        case ErrorState.InvalidMix:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_InvalidMixErrorTitle,
				        Translation.C_InvalidMixErrorBody,
						NavigationSubPage.InvalidMixErrorOverlay);
			        break;

				case ErrorState.AuthorisationError:
			        messageBoxInfo = new MessageBoxInfo(
				        Translation.C_AuthorisationErrorTitle,
				        Translation.C_AuthorisationErrorText,
				        NavigationSubPage.AuthorisationFailedOverlay);
			        break;

				case ErrorState.AuthenticationError:
					messageBoxInfo = new MessageBoxInfo(
				        Translation.C_AuthenticationFailedTitle,
				        Translation.C_AuthenticationFailedText,
						NavigationSubPage.AuthenticationErrorOverlay);
			        break;

				case ErrorState.AutoOffline:
					messageBoxInfo = new MessageBoxInfo(
				        Translation.C_AutoOfflineMixPlayHeading,
				        Translation.C_AutoOfflineMixPlayBody,
						NavigationSubPage.OfflineMixPlaybackNoValidMix);
					break;

		        default:
					// The message reports the caller's errorState, which may differ from the
					// mapped state the switch ran on.
					throw new ArgumentOutOfRangeException("errorState", errorState, "Unknown PlayerErrorState");
	        }

	        // Every dialog gets an OK button carrying the caller's onAction, which may be null,
	        // and the errorCode as its source tag for analytics.
	        messageBoxInfo.PositiveButtonLabel = Translation.C_OkButton;
	        messageBoxInfo.PositiveButtonAction = onAction;
	        messageBoxInfo.PositiveNavigationControl = NavigationControl.OkButton;
	        messageBoxInfo.SourceTag = errorCode;

			Logger.Debug(this, "Showing error dialog. Error State: {0}. Error code: {1}", playerErrorState, errorCode);
			
	        // ShowDialog, which subclasses may override, does the display and the analytics
	        // wrapping.
	        ShowDialog(messageBoxInfo);
        }
        
		private bool HasNetworkConnection()
		{
            // Any connection type other than None counts as connected.
            return DeviceDetails.NetworkConnectionType != Nokia.Music.Types.ConnectionType.None;
		}

		protected bool MessageBoxDoesNotHavePositiveAndNegativeNavigationControl()
		{
			// True only when neither button has a navigation control.
			return !MessageBoxInfo.PositiveNavigationControl.HasValue && !MessageBoxInfo.NegativeNavigationControl.HasValue;
		}

		protected void RegisterEndPointIfSubPageHasValue()
		{
			// Unknown counts as no sub-page, so nothing is registered for it.
			if (MessageBoxInfo.SubPageName.HasValue && MessageBoxInfo.SubPageName != NavigationSubPage.Unknown)
			{
				NavigationAnalyticsCollector.RegisterSubPage((NavigationSubPage)MessageBoxInfo.SubPageName);
				NavigationAnalyticsCollector.RegisterEndPoint();
			}
		}

		private void SetupMessageBoxAction(bool positiveAction)
		{
			var action = positiveAction ? MessageBoxInfo.PositiveButtonAction : MessageBoxInfo.NegativeButtonAction;
			var navControl = positiveAction ? MessageBoxInfo.PositiveNavigationControl : MessageBoxInfo.NegativeNavigationControl;
			// A button with no navigation control is left unwrapped unless the dialog stays on the
			// current page.
			if (navControl.HasValue || MessageBoxInfo.StayOnCurrentPage)
			{
				var originalAction = action;
				// The wrapper reads MessageBoxInfo when the button is pressed, whereas navControl
				// was captured here.
				action = result =>
				{
					// Register sub page if the sub page info is valid (ie not NavigationSubPage.Unknown)
					if (MessageBoxInfo.SubPageName.HasValue && MessageBoxInfo.SubPageName != NavigationSubPage.Unknown)
					{
						NavigationAnalyticsCollector.RegisterSubPage((NavigationSubPage)MessageBoxInfo.SubPageName);
					}
					// Register source tag if available
					if (MessageBoxInfo.SourceTag != null)
					{
						NavigationAnalyticsCollector.RegisterSourceTag(MessageBoxInfo.SourceTag);
					}
					// Register the navigation control for analytics
					if (navControl.HasValue)
					{
						NavigationAnalyticsCollector.RegisterControl(navControl.Value);
					}
					// Register target id if it is valid
					if (!string.IsNullOrEmpty(MessageBoxInfo.TargetId))
					{
						NavigationAnalyticsCollector.RegisterTargetId(MessageBoxInfo.TargetId);
					}
					// Register end point for analytics
					NavigationAnalyticsCollector.RegisterEndPoint();
				};
				// Delegate combination runs the analytics wrapper first and then the original
				// action; with no original action, only the wrapper remains.
				action += originalAction;
			}

			if (positiveAction)
			{
				MessageBoxInfo.PositiveButtonAction = action;
			}
			else
			{
				MessageBoxInfo.NegativeButtonAction = action;
			}
		}

        /// <summary>
        /// Does nothing by default; subclasses close their own view.
        /// </summary>
        public virtual void CloseDialog()
		{ }

        /// <summary>
        /// By default the settings button stays on network errors; overrides return false to hide
        /// it.
        /// </summary>
        protected virtual bool NetworkErrorIncludesSettingsButton()
        {
            return true;
        }

        public void ShowGarvaToError(AuthResult result, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false)
        {
            // Any status not listed here shows no dialog.
            switch (result.Status)
            {
                case AuthStatus.ConnectionFailed:
                    ShowGarvaToError(ErrorState.NetworkUnavailable, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.ServiceFailed:
                    ShowGarvaToError(ErrorState.RemoteServiceError, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.SystemDateSet:
                    ShowGarvaToError(ErrorState.InvalidSecurityCertificate, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.HttpStatusForbidden:
                    ShowGarvaToError(ErrorState.Forbidden, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.InvalidCredentials:
                    // Failed credentials write the logger's content to the error log in the
                    // background, unawaited, and then show the Forbidden dialog.
                    Task.Run(async () =>
                    {
                        await Mvx.Resolve<IErrorLogStore>().LogInfoAsync("Authentication failed", ErrorCategory.ServiceError, Logger.LoggerInstance.GetContent());
                    });
                    ShowGarvaToError(ErrorState.Forbidden, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.Unauthorised:
                    ShowGarvaToError(ErrorState.AuthorisationError, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                case AuthStatus.GeneralFailure:
                    ShowGarvaToError(ErrorState.AuthenticationError, CreateAuthErrorCode(result, errorCode), onAction, stayOnCurrentPage);
                    break;
                default:
                    break;
            }
        }

        private static string CreateAuthErrorCode(AuthResult result, string codePrefix)
        {
            // Example: prefix "ABC" and error code 5 give "ABC_5"; a null error code leaves the
            // prefix unchanged.
            if (result.ErrorCode != null)
            {
                return string.Format("{0}_{1}", codePrefix, result.ErrorCode);
            }
            return codePrefix;
        }

		/// <summary>
		/// By default no upsell is shown and false is returned; subclasses override this to show
		/// one.
		/// </summary>
		public virtual bool ShowUpsell(MessageBoxInfo messageBoxInfo)
		{
			return false;
		}
	}
}
