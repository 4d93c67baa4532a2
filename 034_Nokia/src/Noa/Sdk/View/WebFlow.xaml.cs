using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    #region WebFlow

    /// <summary>
    /// WebFlow UserControl is used to authenticate the user with NOV Service which requires Federated Identity Providers 
    /// to authenticate the users.
    /// </summary>
    internal partial class WebFlow : UserControl, INavigation
    {
        /// <summary>
        /// ContainerPage Go Back Handler
        /// </summary>
        /// <returns>Return true if Web Browser has history of sites that have been visited and User can go back to them,
        /// For NOV internal process, This will go back to the site which redirected with "code" as query string.
        /// Otherwise return whether an operation is still in progress</returns>
        public bool HandleGoBack()
        {
            // Browser history is walked back first so the hardware Back key steps through provider
            // pages; once a result path sets _proceedWithPageBack, Back no longer steps the
            // browser and the container handles it instead.
            if (!_proceedWithPageBack && WebBrowserEmbedded.CanGoBack)
            {
                WebBrowserEmbedded.GoBack();
                return true;
            }
            else
            {
                // Returning true while an operation runs swallows the Back key, so the user cannot
                // leave during a navigation or code exchange.
                return _viewModel.IsOperationInProgress;
            }
        }

        /// <summary>
        /// Invoked when the view is reloaded
        /// </summary>
        public void HandleUiReloaded()
        {
        }

        #region Class Fields

        #region ReadOnly Fields

        private readonly ContainerPage _parent;
        private readonly WebFlowViewModel _viewModel;

        #endregion ReadOnly Fields

        #region Non-Static Fields

        private string _startUrl;
        private string _endUrl;
        private bool _proceedWithPageBack;

        #endregion Non-Static Fields

        #endregion Class Fields

        internal WebFlow(ContainerPage parent)
        {
            // The flag is cleared on both sides of InitializeComponent, so a fresh control always
            // starts with in-browser back navigation enabled.
            _proceedWithPageBack = false;
            InitializeComponent();
            _proceedWithPageBack = false;
            _parent = parent;
            // If the parent's DataContext is not a MasterViewModel, _viewModel stays null and
            // every later handler that touches it will throw.
            var masterViewModel = parent.DataContext as MasterViewModel;
            if (masterViewModel != null)
                DataContext = _viewModel = masterViewModel.WebFlowInfo;
        }

        /// <summary>
        /// Triggered when the associated XAML page loaded.
        /// </summary>
        /// <param name="sender">WebFlow.</param>
        /// <param name="e">The event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {


            // Handlers are attached on Loaded and detached on Unloaded, so a control that is
            // loaded again after an unload gets exactly one subscription per event.
            WebBrowserEmbedded.Navigating += OnWebBrowserNavigating;
            WebBrowserEmbedded.Navigated += OnWebBrowserNavigated;
            WebBrowserEmbedded.NavigationFailed += OnWebBrowserNavigationFailed;
            // Provider sign-in pages need script to run; the setting is applied before the first
            // navigation starts.
            WebBrowserEmbedded.IsScriptEnabled = true;
            StartNavigation();
        }

        /// <summary>
        /// Triggered when the associated XAML page unloaded.
        /// </summary>
        /// <param name="sender">WebFlow.</param>
        /// <param name="e">The event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {


            WebBrowserEmbedded.Navigating -= OnWebBrowserNavigating;
            WebBrowserEmbedded.Navigated -= OnWebBrowserNavigated;
            WebBrowserEmbedded.NavigationFailed -= OnWebBrowserNavigationFailed;

            // Clearing the busy state on unload keeps HandleGoBack from swallowing Back on a
            // screen that has already gone away.
            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
        }

        /// <summary>
        /// To Start Navigation with available Start Uri with Selected Service Provider
        /// </summary>
        private void StartNavigation()
        {
            // Template placeholders are filled in; for example
            // "...?client_id={client_id}&service={serviceId}" gets the configured consumer key and
            // service name. Placeholders that are absent are left as they are.
            _startUrl = _viewModel.SelectedIdentityProvider.StartUrl;
            _endUrl = _viewModel.SelectedIdentityProvider.EndUrl;

            _startUrl = _startUrl.Replace("{client_id}", ClientConfig.ConsumerKey);
            _startUrl = _startUrl.Replace("{serviceId}", ClientConfig.SerivceName);


            WebBrowserEmbedded.Navigate(new Uri(_startUrl));
        }

        /// <summary>
        /// Navigation Handler
        /// </summary>
        /// <param name="sender">Web Browser</param>
        /// <param name="e">Event Arguments</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored"), 
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Nok11.1, Ver3.0, changes"), 
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "otherwise navigation gets interrupted")]
        private void OnWebBrowserNavigating(object sender, Microsoft.Phone.Controls.NavigatingEventArgs e)
        {
            // The overlay is shown for every navigation, and only Navigated, NavigationFailed or a
            // result branch below hides it again.
            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = true;
            // Only the part before '?' is logged, so codes and tokens carried in the query string
            // never reach the log.
            Nokia.Noa.Sdk.Utilities.Logger.Log(this, "WebFlow navigating: " + e.Uri.AbsoluteUri.Split('?')[0]);
            // Only a URL that starts with the provider's end URL (ignoring case) is treated as the
            // result; any other navigation passes through untouched.
            if (e.Uri.AbsoluteUri.StartsWith(_endUrl, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    if (!string.IsNullOrEmpty(e.Uri.Query))
                    {
                        // This may return the raw query, or the value of either error_code or
                        // code, depending on how the query is shaped.
                        string _OAuth = ParseResponseString(e.Uri.Query);
                        // The error check must stay ahead of the "code" check, because
                        // "error_code" also contains "code" and would otherwise be read as a
                        // success.
                        if (e.Uri.Query.Contains("error_code"))  //process Error Code
                        {
                            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
                            
                            if (_OAuth == "generalerror")
                            {
                                ShowErrorPopUp(null);
                                // Back is released from browser history before leaving, so the
                                // container closes this view rather than the browser replaying
                                // provider pages.
                                _proceedWithPageBack = true;
                                _parent.GoBack(false);
                            }
                            else if (_OAuth == "operationcancelled")
                            {
                                _proceedWithPageBack = true;
                                _parent.GoBack(false);
                            }
                            else if (_OAuth == "invalidserviceid" || _OAuth == "invalidclientid")
                            {

                                // An invalid client or service id is reported to the caller as
                                // notAuthorized, and the whole flow closes instead of going back a
                                // step.
                                _viewModel.FireSignInResponse(new ErrorData("notAuthorized", string.Empty, string.Empty));
                                _parent.Close(true);
                            }
                            else // respone doesnt match with the expected error codes
                            {
                                ShowErrorPopUp(null);
                                _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
                                _parent.GoBack(false);
                            }

                        }
                        else if (e.Uri.Query.Contains("code")) //If a Successful Authentication is made and Exchange is Successful, Inform Calling App
                        {
                            Nokia.Noa.Sdk.Utilities.Logger.Log(this, "Start : UseCase : AuthCodeExchange");
                            // The handler unsubscribes itself in OnSignInCompleted, so each code
                            // exchange adds exactly one subscription.
                            _viewModel.SignInCompleted += OnSignInCompleted;
                            // The redirect URI sent with the code is the one taken from the start
                            // URL, so the exchange names the same redirect the provider was given.
                            _viewModel.SignIn(_OAuth, ParseRedirectUri());
                        }
                        else
                        {
                            ShowErrorPopUp(null);
                            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
                            _proceedWithPageBack = true;
                            _parent.GoBack(false);
                        }
                    }
                    else
                    {
                        ShowErrorPopUp(null);
                        _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
                        _parent.GoBack(false);
                    }

                }
                catch (Exception ex)
                {
                    // Any parsing failure, such as a missing '=' causing an index error, is
                    // reported and turned into the generic error path so navigation still ends
                    // cleanly.
                    Nokia.Noa.Sdk.Utilities.NoaUtility.SendSystemErrorNacEvent(ex);
                    ShowErrorPopUp(null);
                    _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
                    _parent.GoBack(false);
                }
            }
        }
        
        /// <summary>
        /// Navigated Page Handler
        /// </summary>
        /// <param name="sender">Web Browser</param>
        /// <param name="e">Event Arguments</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Nok11.1, Ver3.0, changes")]
        private void OnWebBrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
        }

        /// <summary>
        /// Error Handler that triggered when Navigation failed
        /// </summary>
        /// <param name="sender">Web Browser</param>
        /// <param name="e">Event Arguments</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "sender is ignored")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Nok11.1, Ver3.0, changes")]
        private void OnWebBrowserNavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            // Marking the failure handled stops it being raised further; the failed URI then
            // decides which error text is shown.
            e.Handled = true;
            ShowErrorPopUp(e.Uri.AbsoluteUri);

            _viewModel.IsOperationInProgress = _viewModel.IsOverlayCanvasVisible = false;
            _parent.GoBack(false);            
        }

        /// <summary>
        /// After the AuthCode exchange done, it will communicate with Calling App via event triggering
        /// </summary>
        /// <param name="error">Exception if occurred while exchanging</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Nok11.1, Ver3.0, changes")]
        private void OnSignInCompleted(ErrorData error)
        {
            Nokia.Noa.Sdk.Utilities.Logger.Log(this, "Finish : UseCase : AuthCodeExchange");
            _viewModel.SignInCompleted -= OnSignInCompleted;
            // Success and I/O errors both close the flow. Other errors leave the view open unless
            // they are "Confirm Purchase failed", which goes back a step.
            if (error == null || (error !=null && error.IsIOError()))
            {
             _parent.Close(true);
            }
            else if (error != null && error.ErrorCode.Equals("Confirm Purchase failed"))
            {
                _proceedWithPageBack = true;
                _parent.GoBack(false);
            }
        }

        /// <summary>
        /// To parse the redirect uri
        /// </summary>
        /// <returns>The redirect uri</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Nok11.1, Ver3.0, changes"), 
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", MessageId = "_startUrl")]
        private string ParseRedirectUri()
        {
            // Decoding runs twice because the start URL may carry redirect_uri encoded twice over;
            // after that the value is read as plain text.
            string redirectURI = System.Net.HttpUtility.UrlDecode(System.Net.HttpUtility.UrlDecode(_startUrl));
            var strParts = redirectURI.Split('&');
            for (int i = 0; i < strParts.Length; i++)
            {
                if ((strParts[i]).Contains("redirect_uri"))
                {
                    // Everything after the first '=' is kept only up to the next '=', so a
                    // redirect URI that has its own query would be cut short here.
                    redirectURI = (strParts[i]).Split('=')[1];
                    break;
                }
            }

            return redirectURI;
        }

        /// <summary>
        /// Parsing Http Response Strings to Url Encoded Redirect Uri
        /// </summary>
        /// <param name="response">Http Response of navigated uri</param>
        /// <returns>parsed result</returns>
        
        private string ParseResponseString(string response)
        {
            string[] strParts;
            // With several parameters, the first one whose text contains "error_code" or "code"
            // wins. For example "?code=abc&state=x" gives "abc". With no '&' present, the value
            // after the first '=' is used.
            if (response.IndexOf('&') >= 0)
            {
                strParts = response.Split('&');
                for (int i = 0; i < strParts.Length; i++)
                {
                    if ((strParts[i]).Contains("error_code") || (strParts[i]).Contains("code"))
                    {
                        response = (strParts[i]).Split('=')[1];
                        break;
                    }
                }
            }
            else if (response.IndexOf('=') >= 0)
            {
                response = response.Split('=')[1];
            }

            // If the query has neither '&' nor '=', it is returned as it stands, leading '?'
            // included.
            return response;
        }

        /// <summary>
        /// To show Pop up Error of uri navigation fails.
        /// </summary>
        /// <param name="uri">Uri to be shown</param>
        private void ShowErrorPopUp(string uri = null)
        {           
            string message = string.Format(StringLibrary.WF0001); // Popup message for generic error
            string title = string.Format(StringLibrary.WF0003); // Popup title for generic error

            // A failing URI that is not on the configured server is put down to the identity
            // provider or the connection, and the provider's name is shown. Server URIs and null
            // give the generic text.
            if (!string.IsNullOrEmpty(uri) && !uri.Contains(ClientConfig.ServerUrl))
            {
                message = string.Format(StringLibrary.WF0004, _viewModel.SelectedIdentityProvider.Name); // Popup message for internet connection issue error
                title = string.Format(StringLibrary.WF0002, _viewModel.SelectedIdentityProvider.Name); // Popup title for internet connection issue error
            }
            // The box is shown through the dispatcher, so it appears after the current navigation
            // event returns rather than blocking it.
            Dispatcher.BeginInvoke(() => MessageBox.Show(message, title, MessageBoxButton.OK));
        }
    }

    #endregion WebFlow
}
