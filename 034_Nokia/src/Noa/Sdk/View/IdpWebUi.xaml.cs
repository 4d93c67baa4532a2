/*
 * Hosts an identity-provider sign-in page in a WebView and turns its final redirect into a sign-in
 * call. OnNavigatedTo fills the service and client placeholders of the view model's start URL and
 * navigates; NavigationStarting and LoadCompleted then follow each page, and when a loaded URL
 * contains the end URL the query's code goes to the view model's SignIn, or its error_code leads
 * to an error, a close or a step back. One 60-second DispatcherTimer, shared by the handlers, runs
 * while a navigation is pending and shows a network error if it fires. ShowError is the common
 * failure path, and the input-pane handlers resize the view around the on-screen keyboard.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Diagnostics.Tracing;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Data;
using Windows.UI.Xaml.Shapes;
using Nokia.Noa.Sdk.Utilities;
using Windows.Web;
using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    public sealed partial class IdpWebUi : DormevoPage
    {
        #region Member Variables
        /// <summary>
        /// Container that hosts this page; set in OnNavigatedTo and used for GoBack, Close,
        /// LaunchUi and as the root visual for keyboard layout maths, so handlers that use it rely
        /// on OnNavigatedTo having run first.
        /// </summary>
        private ViewContainer _parent = null;
        /// <summary>
        /// Obtained through an "as" cast in the constructor, so it is null if the locator returns
        /// another type, and every later member access would then throw.
        /// </summary>
        private IdpWebUiViewModel _viewModel = null;
        /// <summary>
        /// Start URL with its {serviceId} and {client_id} placeholders already replaced; reused for
        /// the one retry after a failed navigation and by ParseRedirectUri.
        /// </summary>
        string startUrl;
        /// <summary>
        /// Matched by substring, not equality: any URL that contains it counts as the end of the
        /// provider flow.
        /// </summary>
        string endUrl;
        /// <summary>
        /// True from the start navigation until the first LoadCompleted, which records that page's
        /// URL in _loadUrl and clears it, so later loads leave _loadUrl unchanged.
        /// </summary>
        bool _IsNotPostBack = false;
        string _loadUrl = null;
        /// <summary>
        /// ContentRow height measured in OnNavigatedTo before any keyboard shift, restored when the
        /// input pane hides.
        /// </summary>
        double _tempHeightOfContentRow;
        /// <summary>
        /// Tracks whether the on-screen keyboard is up, so backButton_Click can decide between
        /// leaving at once and leaving from OnInputPanel_Hiding.
        /// </summary>
        bool _IsKeypadOpen = false;
        /// <summary>
        /// Once set it stays set, so any later hiding of the input pane also triggers GoBack.
        /// </summary>
        bool _IsBackButtonClicked = false;
        /// <summary>
        /// Allows exactly one automatic retry of the start URL per page instance; NavigationFailed
        /// clears it and nothing in this class sets it again.
        /// </summary>
        bool _isRedirectToStartUrl = true;

        /// <summary>
        /// Acts as a timeout for page loads: every start is guarded by IsEnabled so it is never
        /// restarted mid-count, and ShowError, LoadCompleted and the tick itself stop it.
        /// </summary>
        DispatcherTimer timer = null;
        #endregion
        #region Constructor
        public IdpWebUi()
        {
            this.InitializeComponent();

            // The view model is both the binding source and the field used by handlers, so its
            // IsOperationInProgress flag drives the busy state seen by the XAML.
            DataContext = _viewModel = ViewModelLocator.GetViewModelInstance(NoaUiInternal.IdpWebUi) as IdpWebUiViewModel;

            // Collapses the error rows so the page opens with only the WebView area visible.
            this.HideError();

            timer = new DispatcherTimer();
            timer.Tick += timer_Tick;
            // Sixty seconds with no completed load or error is treated as a lost network.
            timer.Interval = new TimeSpan(0, 0, 60);
            
        }
        #endregion

        #region Dispatch Timer
        void timer_Tick(object sender, object e)
        {
            // Stopping first makes the timeout fire once per start rather than every 60 seconds.
            timer.Stop();           
            _viewModel.IsOperationInProgress = false;
            // Detaching the load handler keeps a page that finishes after the timeout from running
            // the end-URL logic behind the error view.
            IDPWebView.LoadCompleted -= IDPWebView_LoadCompleted;
            Logger.Log(this, "timer_Tick: Network Err");
            this.ShowError(NoaErrorPrivate.NetworkUnavailable);
        }
        #endregion
        #region Page Navigation Methods
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _IsKeypadOpen = false;
            _viewModel.IsOperationInProgress = true;
            // The IsEnabled check leaves a timer that is already running untouched, so its
            // countdown is not reset.
            if (!timer.IsEnabled)
            {
                timer.Start();
            }

            SignIn.Text = String.Format(StringResourceLoader.GetStringResource("w8_sso_button_signin/Content"));

            this._parent = ViewContainer.GetInstance();
            
            // Forces a layout pass so ContentRow.ActualHeight is current before it is saved for
            // restoring after the keyboard hides.
            this.UpdateLayout();
            this._tempHeightOfContentRow = ContentRow.ActualHeight;

            InputPane.GetForCurrentView().Showing += OnInputPanel_Showing;
            InputPane.GetForCurrentView().Hiding += OnInputPanel_Hiding;
            
            startUrl = _viewModel.StartURL;
            // For example a start URL containing "client_id={client_id}" gets
            // ClientConfiguration.ClientKey in place of the placeholder; unmatched placeholders
            // are left as they are.
            startUrl = startUrl.Replace("{serviceId}", ClientConfiguration.ServiceId).Replace("{client_id}", ClientConfiguration.ClientKey);
            
            
            endUrl = _viewModel.EndURL;
            this.IDPWebView.NavigationStarting += IDPWebView_NavigationStarting;
            IDPRectangle.Visibility = Visibility.Collapsed;
            
            try
            {
                // A start URL that is not a valid absolute URI makes the Uri constructor throw,
                // which the catch turns into the generic error view.
                this.IDPWebView.Navigate(new Uri(startUrl, UriKind.Absolute));
                
            }
            catch
            {
                this.ShowError(NoaErrorPrivate.UnknownError);
            }

            // Set after Navigate so that the first LoadCompleted to arrive is the one that records
            // _loadUrl.
            _IsNotPostBack = true;
        }
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            _IsKeypadOpen = false;
            // Unsubscribing here matches the subscriptions in OnNavigatedTo, so keyboard events
            // stop reaching a page that is being left.
            InputPane.GetForCurrentView().Showing -= OnInputPanel_Showing;
            InputPane.GetForCurrentView().Hiding -= OnInputPanel_Hiding;
            base.OnNavigatingFrom(e);
        }
        #endregion


        #region Input Panel Event Handler
        private void OnInputPanel_Showing(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            try
            {
                _IsKeypadOpen = true;
                // Lets the system keep the focused element visible while the layout below is
                // adjusted.
                args.EnsuredFocusedElementInView = true;
                if (this.RootGrid.Parent != null)
                {
                    var occludedRect = InputPane.GetForCurrentView().OccludedRect;
                    var rootTransform = this.ViewGrid.TransformToVisual(_parent.RootVisual);
                    Rect viewPosition = rootTransform.TransformBounds(new Rect(new Point(this.ViewGrid.Margin.Left, this.ViewGrid.Margin.Top), this.ViewGrid.RenderSize));
                    // Positive gap means the bottom of ViewGrid, in root-visual coordinates, lies
                    // below the top of the keyboard, so part of the view is covered.
                    double gap = viewPosition.Bottom - occludedRect.Top;
                    var rootPosition = rootTransform.TransformPoint(new Point(0, 0));

                    // Negative when the view is taller than the space above the keyboard: with the
                    // keyboard top at 500 and a 600-high ViewGrid the frame gets a top margin of
                    // -100, shifting it up so its bottom meets the keyboard.
                    double viewMove = occludedRect.Top - ViewGrid.ActualHeight;

                    if (gap > 0)
                    {
                        ((this.RootGrid.Parent as Page).Parent as Frame).VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
                        // The viewMove terms cancel, so the content row becomes ViewGrid height
                        // minus header height; with a 600-high view and a 60-high header it is
                        // 540, and the WebView below gets the same height.
                        ContentRow.Height = new GridLength(occludedRect.Top - HeaderGrid.ActualHeight - viewMove);
                        ((this.RootGrid.Parent as Page).Parent as Frame).Margin = new Thickness(0.0, viewMove, 0.0, 0.0);
                        IDPWebView.Height = occludedRect.Top - HeaderGrid.ActualHeight - viewMove;
                        IDPWebView.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                    }
                }
            }
            catch
            {
                // Covers a RootGrid parent that is not a Page inside a Frame, where the casts
                // yield null and the property set throws.
                this.ShowError(NoaErrorPrivate.UnknownError);
            }
        }
        
        /// <summary>
        /// Undoes the keyboard layout: the hosting frame returns to centre alignment and zero
        /// margin, the content row to its saved height and the WebView to a fixed 404 height.
        /// </summary>
        private void OnInputPanel_Hiding(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            try
            {
                _IsKeypadOpen = false;
                if (this.RootGrid.Parent != null)
                {
                    ((this.RootGrid.Parent as Page).Parent as Frame).VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                    ((this.RootGrid.Parent as Page).Parent as Frame).Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                    ContentRow.Height = new GridLength(_tempHeightOfContentRow);
                    this.IDPWebView.Height = 404;
                }
                // Completes a back request deferred by backButton_Click while the keyboard was
                // open.
                if (_IsBackButtonClicked)
                {
                     _parent.GoBack();
                 }
            }
            catch
            {
                this.ShowError(NoaErrorPrivate.UnknownError);
            }
        }
        #endregion
 
        #region Button Eventhandler
        /// <summary>
        /// With the keyboard closed the page leaves at once; otherwise focus moves to the page and
        /// the GoBack happens in OnInputPanel_Hiding through _IsBackButtonClicked.
        /// </summary>
        void backButton_Click(object sender, RoutedEventArgs e)
        {
            _IsBackButtonClicked = true;
            if (!_IsKeypadOpen)
            { 
                _parent.GoBack();
            }
            else
            {
                this.Focus(FocusState.Programmatic);
            }
        }

        /// <summary>
        /// Runs on the UI thread through the ContinueWith scheduler; success closes the whole
        /// container, any other result is logged and shown on this page.
        /// </summary>
        void OnSignInCompleted(NoaErrorPrivate error)
        {
            if (error == NoaErrorPrivate.Success)
            {
                _parent.Close();
            }
            else
            {
                Logger.Log(this, "OnSignInCompleted: Error = " + error.ToString());
                this.ShowError(error);
            }
        }

        #endregion
 
        #region IDP Webview Event Handlers
        /// <summary>
        /// The page load is complete, so the timeout stops and the WebView is shown; pages whose
        /// URL does not contain the end URL need no further handling.
        /// </summary>
        async void IDPWebView_LoadCompleted(object sender, NavigationEventArgs e)
        {
            try
            {
                Logger.Log(this, "IDPWebView_LoadCompleted: " + e.Uri.AbsoluteUri);
                
                timer.Stop();
                if (timer.IsEnabled)
                {
                    timer.Stop();
                }
                _viewModel.IsOperationInProgress = false;
                Logger.Log(this, "IDPWebView_LoadCompleted: Rect Collapsed, WebView Visible");
                IDPWebView.Visibility = Visibility.Visible;

                if (_IsNotPostBack)
                {
                    _loadUrl = e.Uri.AbsoluteUri;
                    _IsNotPostBack = false;
                }
                try
                {
                    // From here on the WebView stays collapsed and the timer guards the sign-in
                    // round trip, so a reply that never comes still ends in the network error
                    // view.
                    if (e.Uri.AbsoluteUri.Contains(endUrl))
                    {
                        _viewModel.IsOperationInProgress = true;
                        if (!timer.IsEnabled)
                        {
                            timer.Start();
                        }
                        Logger.Log(this, "IDPWebView_LoadCompleted: WebView Collapsed");
                        IDPWebView.Visibility = Visibility.Collapsed;
                        
                        Logger.Log(this, "SRF LOG: Got end url");
                        WwwFormUrlDecoder formValues = new WwwFormUrlDecoder(e.Uri.Query);

                        string code = string.Empty;
                        // The code is looked up only when the query begins with "?code"; any other
                        // query, such as one starting with "?error_code", goes to the error
                        // branch.
                        if (e.Uri.Query.StartsWith("?code"))
                        {
                            code = formValues.GetFirstValueByName("code");
                        }

                        string errorCode = string.Empty;
                        if (string.IsNullOrEmpty(code))
                        {
                            errorCode = formValues.GetFirstValueByName("error_code");
                            // If error_code is absent GetFirstValueByName throws, and the
                            // exception is logged by the inner catch, which shows an error.
                            if (errorCode.Equals("invalidclientid") || errorCode.Equals("invalidserviceid"))
                            {
                                // Bad client or service identifiers are reported through the view
                                // model and the container is closed, instead of an error being
                                // shown on this page.
                                _viewModel.FireSignInResponse(NoaErrorPrivate.InvalidClientConfiguration);
                                _parent.Close();
                            }
                            else if (errorCode.Equals("operationcancelled"))
                            {
                                // Looks like user has cancelled, send the user back to  Login page.

                                Logger.Log(this, "Operation Cancelled");
                                // Awaiting RunAsync queues GoBack on the dispatcher, so it runs
                                // after this event call has returned to its caller.
                                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate() {
                                    _parent.GoBack();
                                });
                            }
                            else
                            {
                                Logger.Log(this, "IDPWebView_LoadCompleted: UnknownError");
                                this.ShowError(NoaErrorPrivate.UnknownError);
                            }
                            return;
                        }

                        // Sign-in is started only when a code was returned.
                        Task<NoaErrorPrivate> signinTask = _viewModel.SignIn(code, this.ParseRedirectUri(), _parent.ConfirmUserPageMode);
                        // FromCurrentSynchronizationContext runs the continuation on the UI
                        // thread, which OnSignInCompleted and _parent.Close need to touch the
                        // page.
                        signinTask.ContinueWith(
                                                 task =>
                                                 {
                                                     if (task.Status == TaskStatus.RanToCompletion)
                                                     {
                                                         OnSignInCompleted(task.Result);
                                                     }
                                                     else if (task.Status == TaskStatus.Canceled)
                                                     {
                                                         _parent.Close();
                                                     }
                                                 },
                                                    TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(this,"IdpWebView log: " + ex.Message);
                    this.ShowError(NoaErrorPrivate.UnknownError);
                }
            }
            catch
            {
                this.ShowError(NoaErrorPrivate.UnknownError);
            }
        }
        /// <summary>
        /// The first failure retries the start URL with HTML entities decoded (for example
        /// "&amp;amp;" becomes "&amp;"); every later failure stops the timer, detaches the load
        /// handler and shows an error.
        /// </summary>
        private void IDPWebView_NavigationFailed(object sender, WebViewNavigationFailedEventArgs e)
        {
            try { 
                if (_isRedirectToStartUrl)
                {
                    _isRedirectToStartUrl = false;
                    _viewModel.IsOperationInProgress = true;
                    if (!timer.IsEnabled)
                    {
                        timer.Start();
                    }
                    Logger.Log(this, "IDPWebView_NavigationFailed: WebView Collapsed");
                    IDPWebView.Visibility = Visibility.Collapsed;

                    // The timer, started above, covers this retry just as it covers the first
                    // navigation.
                    IDPWebView.Navigate(new Uri(WebUtility.HtmlDecode(startUrl)));
                }
                else
                {
                    switch (e.WebErrorStatus)
                    {
                        // An invalid certificate is reported as the device clock being out of sync
                        // rather than as a network problem.
                        case WebErrorStatus.CertificateIsInvalid:
                            if (timer.IsEnabled)
                            {
                                timer.Stop();
                            }
                            _viewModel.IsOperationInProgress = false;
                            IDPWebView.LoadCompleted -= IDPWebView_LoadCompleted;
                            Logger.Log(this, "IDPWebView_NavigationFailed: DeviceTimeOutOfSync");
                            this.ShowError(NoaErrorPrivate.DeviceTimeOutOfSync);
                            break;
                        default:
                            if (timer.IsEnabled)
                            {
                                timer.Stop();
                            }
                            _viewModel.IsOperationInProgress = false;
                            IDPWebView.LoadCompleted -= IDPWebView_LoadCompleted;
                            Logger.Log(this, "IDPWebView_NavigationFailed: NetworkUnavailable");
                            this.ShowError(NoaErrorPrivate.NetworkUnavailable);
                            break;
                    }
                }
            }
            catch
            {
                this.ShowError(NoaErrorPrivate.UnknownError);
            }
        }

        string ParseRedirectUri()
        {
            string tempUri = WebUtility.UrlDecode(WebUtility.UrlDecode(startUrl));
            string[] getSplitUri = tempUri.Split('&');

            for (int i = 0; i < getSplitUri.Length; i++)
            {
                if(getSplitUri[i].Contains("redirect_uri"))
                {
                    // Only the text between the first and second '=' is kept, so a redirect URI
                    // carrying its own query is cut at its first '='; a matching segment without
                    // '=' makes the index throw.
                    tempUri = getSplitUri[i].Split('=')[1];
                    break;
                }
            }

            return tempUri;
        }
        /// <summary>
        /// Shared failure path: ends the busy state, detaches the load handler so later loads
        /// cannot override the error view, stops the timer and replaces the WebView with an error
        /// header.
        /// </summary>
        private void ShowError(NoaErrorPrivate error)
        {
            _viewModel.IsOperationInProgress = false;
            IDPWebView.LoadCompleted -= IDPWebView_LoadCompleted;
            
            if (timer.IsEnabled)
            {
                timer.Stop();
            }
            Logger.Log(this, "ShowError: WebView and rectangle Collapsed. Error=" + error.ToString());
            IDPWebView.Visibility = Visibility.Collapsed;
            // A zero-width column hides the back button, leaving the error rows' button as the way
            // out.
            backButtonCol.Width = new GridLength(0);
            SignIn.Text = StringResourceLoader.GetStringResource("w8_sso_header_nokia_account/Text");

            // Only these three errors expand the error rows with a message; other errors leave the
            // rows collapsed as HideError set them.
            switch (error)
            {
                case NoaErrorPrivate.NetworkUnavailable:
                case NoaErrorPrivate.DeviceTimeOutOfSync:
                case NoaErrorPrivate.UnknownError:
                    NetworkErrorRow.MinHeight = 28;
                    NetworkErrorRow.Height = GridLength.Auto;
                    NetworkErrorButtonRow.Height = new GridLength(1.0, GridUnitType.Star);
                    NetworkErrorLabel.Text = MapErrorToString(error);
                    break;
            }
            
            // An account mismatch hands control to the ConfirmUser UI through the container
            // instead of staying on this page.
            if (error == NoaErrorPrivate.ConfirmUserAccountMismatch)
            {
                _parent.LaunchUi(NoaUiInternal.ConfirmUser, null, NoaErrorPrivate.ConfirmUserAccountMismatch);
            }
        }

        /// <summary>
        /// Device clock errors use the shared SDK text, while credential and connection texts are
        /// formatted with the partner's name; any unlisted error gets the connection text.
        /// </summary>
        private string MapErrorToString(NoaErrorPrivate error)
        {
            switch (error)
            {
                case NoaErrorPrivate.DeviceTimeOutOfSync:
                    return NoaUtility.MapErrorToString(error);
                case NoaErrorPrivate.InvalidCredentials:
                    return String.Format(StringResourceLoader.GetStringResource("w8_error_IDP_credentials_incorrect_text"), _viewModel.PartnerName);
                case NoaErrorPrivate.NetworkUnavailable:
                default:
                    return String.Format(StringResourceLoader.GetStringResource("w8_error_IDPconnection_text"), _viewModel.PartnerName);
            }
        }
        /// <summary>
        /// Zero heights and minimums collapse both error rows; ShowError sets them back only for
        /// the errors it maps to a message.
        /// </summary>
        private void HideError()
        {
            NetworkErrorRow.MinHeight = NetworkErrorButtonRow.MinHeight = 0.0;
            NetworkErrorRow.Height = NetworkErrorButtonRow.Height = new GridLength(0);
        }
        #endregion

        /// <summary>
        /// Leaves the page from the error view's button.
        /// </summary>
        private void OnOkButton_Click(object sender, RoutedEventArgs e)
        {
            _parent.GoBack();
        }
        #region Size Changed
        protected override void OnDormevoPageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnDormevoPageSizeChanged(sender, e);
            Logger.Log(this, "OnNoaPageSizeChanged: Rectangle collapsed");
            
            ApplicationViewState currentViewState = ApplicationView.Value;
            if (currentViewState.Equals(ApplicationViewState.Snapped))
            {
                // In snapped view the WebView follows the page width less a 21-pixel allowance,
                // for example 299 at a 320-pixel page; other view states use a fixed 656.
                IDPWebView.Width = e.NewSize.Width - 21;
            }
            else
            {
                IDPWebView.Width = 656;
            }
        }
        #endregion
        /// <summary>
        /// Every navigation that is not to the end URL restarts the busy state and the timeout and
        /// hides the WebView until LoadCompleted shows it again; the end URL is left to
        /// LoadCompleted.
        /// </summary>
        private void IDPWebView_NavigationStarting(WebView sender, WebViewNavigationStartingEventArgs args)
        {
            try
            {
                if (!(args.Uri.AbsoluteUri.Contains(endUrl)))
                {
                    _viewModel.IsOperationInProgress = true;
                    if (!timer.IsEnabled)
                    {
                        timer.Start();
                    }
                    // Taking focus onto the page moves it away from any field in the page that is
                    // leaving.
                    this.Focus(FocusState.Programmatic);

                    WebViewBrush capture = new WebViewBrush();
                    capture.SourceName = "IDPWebView";
                    capture.Stretch = Windows.UI.Xaml.Media.Stretch.Uniform;
                    capture.Redraw();
                    Logger.Log(this, "WrapperNavigating: WebView Collapsed and Rectangle visible");
                    IDPWebView.Visibility = Visibility.Collapsed;
                }
            }
            catch
            {
                this.ShowError(NoaErrorPrivate.UnknownError);
            }
        }
    }
}
