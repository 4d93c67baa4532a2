/*
 * Runs a loading screen that first checks the network with a HEAD request, then asks the view
 * model to fetch identity-provider provisioning data, and finally tells the parent container where
 * to navigate or closes it with an error. Control flows from OnPageLoaded to CheckForNetwork,
 * whose background callback switches to the UI dispatcher to subscribe OnIdpRetrievalComplete and
 * start retrieval. Progress-bar, overlay and message state live on a view model taken from the
 * parent, set in the constructor and reset on unload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.ViewModel;
using System.Net;
using System.Windows.Threading;
using Microsoft.Phone.Tasks;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    internal partial class IDPGatheringScreen : UserControl, INavigation
    {
        private readonly IDPGatheringViewModel _viewModel;
        private readonly ContainerPage _parent;

        internal IDPGatheringScreen(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            // The view model is taken from the parent's MasterViewModel rather than created here,
            // so this screen and the container share one instance.
            var viewmodel = _parent.DataContext as MasterViewModel;
            if (viewmodel != null)
                DataContext = _viewModel = viewmodel.IDPGatheringScreen;

            _viewModel.ConnectingMessage = StringLibrary.S_CONNECT;
            _viewModel.IsProgressBarEnabled = true;
            _viewModel.IsOverlayCanvasVisible = true;
        }

        /// <summary>
        /// The back press is reported as handled exactly while the progress bar is enabled, that
        /// is, until unload or a network failure turns it off.
        /// </summary>
        public bool HandleGoBack()
        {
            return _viewModel.IsProgressBarEnabled;
        }

        public void HandleUiReloaded()
        {
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            CheckForNetwork();
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        private void OnIdpRetrievalComplete(ErrorData data)
        {
            // Unsubscribing first means each subscription made in OnWebRequestCompleted produces
            // one callback, even if retrieval is started again later.
            _viewModel.IdpRetrievalComplete -= OnIdpRetrievalComplete;

            if (data == null)
            {
                // A positive partner count navigates with true; zero partners navigates with
                // false.
                if (_viewModel.IdpPartnersListCount > 0)
                {
                    _parent.NavigateFromIDPGatheringScreen(true);
                }
                else
                {
                    _parent.NavigateFromIDPGatheringScreen(false);
                }
            }
            else
            {
                if (data != null && data.IsIOError())
                {
                    // An IO error closes the parent directly, with no message box and no
                    // FireSignInResponse call.
                    _parent.Close(true);
                }
                else
                {
                    ErrorStatus errorCode = data.ClientErrorCode();
                    string message = string.Empty;
                    string title = string.Empty;
                    if (errorCode == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        title = StringLibrary.S_NETWORK_ERROR;
                        message = StringLibrary.S_NETWORK_ERROR_MSG;
                    }
                    else if (errorCode == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                    {
                        title = StringLibrary.S_SYNCHRONISE_YOUR_TIME;
                        message = StringLibrary.S_TIME_NOT_SYNCHRONISED;
                    }
                    else
                    {
                        title = StringLibrary.S_NETWORK_ERROR;
                        message = StringLibrary.S_ERROR_FETCHING_IDP_PROVISIONING_DATA;
                    }

                    // MessageBox.Show blocks until the user taps OK, so the sign-in response is
                    // fired and the parent closed only after the dialog is dismissed.
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                    MessageBoxResult result = MessageBox.Show(message, title, MessageBoxButton.OK);
                    _viewModel.FireSignInResponse(data);
                    _parent.Close(true);
                    });
                }
            }
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // Revert to original settings.
            if (_parent.ApplicationBar.Buttons.Count == 0)
            {
                // The refresh button is added only when the bar is empty, so repeated unloads do
                // not stack duplicate buttons.
                var menuItem = new ApplicationBarIconButton();
                menuItem.IconUri = new Uri("./View/Images/check.png", UriKind.Relative);
                menuItem.Text = StringLibrary.S_MENU_REFRESH;
                _parent.ApplicationBar.Buttons.Add(menuItem);
            }

            _parent.ApplicationBar.IsVisible = false;
            _viewModel.IsProgressBarEnabled = false;
            _viewModel.IsOverlayCanvasVisible = false;
            _viewModel.ConnectingMessage = StringLibrary.S_CONNECT;
        }

        private void CheckForNetwork()
        {
            // HEAD with redirects disabled checks reachability without downloading a body or
            // following the server elsewhere.
            var request = WebRequest.CreateHttp(Nokia.Noa.Sdk.Utilities.ClientConfig.ServerAddress(@"http://account.vendor.example"));
            request.AllowAutoRedirect = false;
            request.Method = "HEAD";
            request.BeginGetResponse(OnWebRequestCompleted, request);
        }

        private void OnWebRequestCompleted(IAsyncResult result)
        {
            try
            {
                // EndGetResponse throws on connection failures and HTTP error statuses, which
                // sends all of those cases to the catch block below.
                var response = (result.AsyncState as HttpWebRequest).EndGetResponse(result);
                if (response != null)
                {
                    // This callback runs off the UI thread, so the event subscription and the
                    // retrieval call are marshalled back through the dispatcher.
                    Dispatcher.BeginInvoke(() =>
                    {
                        _viewModel.IdpRetrievalComplete += OnIdpRetrievalComplete;
                        _viewModel.RetreiveIdpProvisioningData();
                    });
                }
            }
            catch (Exception)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    // Turning the progress bar off also makes HandleGoBack stop swallowing the
                    // back press.
                    _viewModel.IsOverlayCanvasVisible = _viewModel.IsProgressBarEnabled = false;
                    MessageBox.Show(StringLibrary.S_NETWORK_ERROR_MSG, StringLibrary.S_NETWORK_ERROR, MessageBoxButton.OK);
                    // Listeners receive an ErrorData built with the code "networkUnAvailable"
                    // before the parent closes.
                    _viewModel.FireSignInResponse(
                            new ErrorData("networkUnAvailable", string.Empty, string.Empty));
                    _parent.Close(true);
                });
            }
        }
    }
}
