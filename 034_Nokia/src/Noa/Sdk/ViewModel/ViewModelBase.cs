/*
 * Provides the shared base for the SDK view models. A device-derived static Key is computed once
 * when the type is first used. Progress, overlay and selection state pass through to the static
 * MasterViewModelInfo, so every view model reads and writes one common UI state.
 * MasterViewModelInfo must be assigned before any of those properties is touched. Common error
 * codes map to localized titles and messages, which are shown through a message box queued on the
 * dispatcher.
 */
namespace Nokia.Noa.Sdk.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Dormevo.Sdk.ViewModel;

    public partial class ViewModelBase
    {
        private ObservableCollection<IdentityProviderInfo> _listOfIdentityProviders;

        /// <summary>
        /// The static constructor runs once before the type is first used, so Key is the same for
        /// all instances and for the same device id is the same on every run.
        /// </summary>
        static ViewModelBase()
        {
            string phoneId = PhoneInformation.DeviceUniqueId;

            // Encoding.Unicode is UTF-16 little-endian, so each character of the id gives two
            // bytes; the SHA-1 hash of them is always 20 bytes long.
            var uniqueIdByte = Encoding.Unicode.GetBytes(phoneId);

            using (SHA1 sha1 = new SHA1Managed())
                Key = sha1.ComputeHash(uniqueIdByte);
        }

        /// <summary>
        /// A single static instance is shared by every derived view model, and the pass-through
        /// properties below fail if it is null.
        /// </summary>
        internal static MasterViewModel MasterViewModelInfo { get; set; }

        /// <summary>
        /// Encryption key
        /// </summary>
        protected static byte[] Key { get; set; }

        /// <summary>
        /// The collection is created on first read, so the getter returns null only when the setter
        /// was given null.
        /// </summary>
        internal ObservableCollection<IdentityProviderInfo> Providers
        {
            get
            {
                if (_listOfIdentityProviders == null)
                {
                    _listOfIdentityProviders = new ObservableCollection<IdentityProviderInfo>();
                }

                return _listOfIdentityProviders;
            }

            set
            {
                _listOfIdentityProviders = value;
            }
        }

        internal bool DisplayErrorInProvisioning { get; set; }

        /// <summary>
        /// Reads and writes go to the shared master, so a value set in one view model is visible in
        /// all others.
        /// </summary>
        internal ConsentType ConsentTypeValue
        {
            get
            {
                return MasterViewModelInfo.ConsentType;
            }

            set
            {
                MasterViewModelInfo.ConsentType = value;
            }
        }

        internal IdentityProviderInfo SelectedIdentityProvider
        {
            get
            {
                return MasterViewModelInfo.SelectedIdentityProvider;
            }
        }

        internal bool IsOperationInProgress
        {
            get
            {
                return MasterViewModelInfo.IsOperationInProgress;
            }

            set
            {
                MasterViewModelInfo.IsOperationInProgress = value;
            }
        }

        internal bool IsOverlayCanvasVisible
        {
            get
            {
                return MasterViewModelInfo.IsOverlayCanvasVisible;
            }

            set
            {
                MasterViewModelInfo.IsOverlayCanvasVisible = value;
            }
        }

        internal bool IsProgressBarEnabled
        {
            get
            {
                return MasterViewModelInfo.IsProgressBarEnabled;
            }

            set
            {
                MasterViewModelInfo.IsProgressBarEnabled = value;
            }
        }

        internal string ProgressBarMessage
        {
            get
            {
                return MasterViewModelInfo.ProgressBarMessage;
            }

            set
            {
                MasterViewModelInfo.ProgressBarMessage = value;
            }
        }

        /// <summary>
        /// This forwards to the engine with a null account and false as the remaining arguments.
        /// </summary>
        internal void FireSignInResponse(ErrorData error)
        {
            NoaEngine.Instance.FireSignInResponse(error, null, false);
        }

        /// <summary>
        /// to handle generic error for viewmodels
        /// </summary>
        /// <param name="errorData">error object</param>
        /// <param name="displayMessage">to display a pop up message</param>
        /// <param name="showCancelButton">(optional) to create OK/Cancel dialog</param>
        protected bool HandleGenericError(ErrorStatus errorData, bool displayMessage = true, bool showCancelButton = false)
        {
            // The result is true only for the four codes that HandleErrorPrivate maps.
            return this.HandleErrorPrivate(errorData, displayMessage, showCancelButton);
        }

        protected void NotifyUserInDispatcher(string message, string title, bool showCancelButton = false)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // When the SDK UI is not open, the message is dropped without any notice to the
                // caller.
                if (NoaEngine.Instance.IsSDKUiOpen)
                {
                    MessageBoxButton messageBoxButton = MessageBoxButton.OK;

                    if (showCancelButton == true)
                    {
                        messageBoxButton = MessageBoxButton.OKCancel;
                    }

                    // The MessageBoxResult is ignored, so an OK/Cancel box does not tell the
                    // caller which button was pressed.
                    MessageBox.Show(message, title, messageBoxButton);
                }
            });
        }

        private bool HandleErrorPrivate(ErrorStatus error, bool displayMessage, bool showCancelButton)
        {
            var handled = true;
            var message = string.Empty;
            var title = string.Empty;

            switch (error)
            {
                // E_UNKNOWN_ERROR and E_TIMEOUT use the same message under different titles, while
                // E_UNKNOWN_ERROR and E_S_NETWORK_UNAVAILABLE share a title.
                case ErrorStatus.E_UNKNOWN_ERROR:
                    title = StringLibrary.A116;
                    message = StringLibrary.A111;
                    break;

                case ErrorStatus.E_TIMEOUT:
                    title = StringLibrary.A114;
                    message = StringLibrary.A111;
                    break;

                case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                    title = StringLibrary.A116;
                    message = StringLibrary.A112;
                    break;

                case ErrorStatus.E_DEVICE_TIME_OUTOFSYNC:
                    title = StringLibrary.A114;
                    message = StringLibrary.A115;
                    break;

                default:
                    handled = false;
                    break;
            }

            // With displayMessage false, a caller can still learn whether a code is known without
            // anything being shown, because the return value does not depend on it.
            if (displayMessage == true && handled == true)
            {
                this.NotifyUserInDispatcher(message, title, showCancelButton);
            }

            return handled;
        }
    }
}
