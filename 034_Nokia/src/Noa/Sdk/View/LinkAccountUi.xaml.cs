/*
 * Password sign-in page that runs in one of two modes, chosen by the container's
 * LinkAccountPageMode: linking an account, or signing in a user who already exists. On navigation
 * it takes AuthenticationData from the parameter, fills the texts and label visibility through
 * PopulateUiElements, saves the laid-out content row height and subscribes to the on-screen
 * keyboard events, which are removed again when navigating away. When the keyboard shows, the
 * hosting frame is shifted up and the content row shrunk; when it hides, those values are put
 * back. Sign-in runs the view model's SignIn, then on the UI thread closes the container, opens
 * terms, or shows an error block.
 */
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using System;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Nokia.Noa.Sdk.Data;
using Windows.System;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.View;

namespace Nokia.Noa.Sdk.View
{
    public sealed partial class LinkAccountUi : DormevoPage
    {
        #region private fields

        /// <summary>
        /// Host container, fetched in OnNavigatedTo; PopulateUiElements and every handler that uses
        /// it rely on navigation having set it first.
        /// </summary>
        private ViewContainer _parent;

        private LinkAccountUiViewModel _viewModel;
        /// <summary>
        /// Confirmation popup, created lazily by CreatePopUp, closed and dropped on any size
        /// change, and closed on successful sign-in.
        /// </summary>
        private Popup _popup = null;

        /// <summary>
        /// ContentRow height measured after the first layout pass on navigation;
        /// OnInputPanel_Hiding restores it after the keyboard handler shrank the row.
        /// </summary>
        private double _tempHeightOfContentRow;

        /// <summary>
        /// This and the next three widths cache TitleLabel.ActualWidth for one view state each;
        /// zero means that state has not been measured yet.
        /// </summary>
        private double _snapViewTitleWidth;

        private double _fillViewTitleWidth;

        private double _fullViewTitleWidth;

        private double _portraitViewTitleWidth;
        /// <summary>
        /// True only between the keyboard Showing and Hiding events; while true, Cancel does not
        /// open the popup.
        /// </summary>
        private bool _IsKeypadOpen;
        #endregion

        #region contructor

        /// <summary>
        /// constructor of LinkAccountUi
        /// </summary>
        public LinkAccountUi()
        {
            InitializeComponent();
            // The view model from the locator serves both as binding source and as the _viewModel
            // field, so both refer to the same instance.
            DataContext = _viewModel =
                ViewModelLocator.GetViewModelInstance(NoaUiInternal.LinkAccountUi) as LinkAccountUiViewModel;
            // Collapses both error blocks so the page starts with no error visible.
            HideError();
        }
        #endregion


        internal override void GoBack(int numberOfUis)
        {
            // The container performs the requested number of back steps, then the base class steps
            // this page back by one.
            _parent.GoBack(numberOfUis);
            base.GoBack(1);
        }
        #region Overridden functions
        /// <summary>
        /// Overrides <see cref="Page.OnNavigatedTo" />.
        /// </summary>
        /// <param name="e">
        /// Event data for the event.
        /// </param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Every visit starts with the keyboard assumed closed; only the Showing handler sets
            // the flag.
            _IsKeypadOpen = false;
            if (e != null && e.Parameter != null)
            {
                
                // A null parameter keeps the AuthData already held; PopulateUiElements reads its
                // fields, so it must be set before that call.
                _viewModel.AuthData = (AuthenticationData)e.Parameter;
            }
            _parent = ViewContainer.GetInstance();
            PopulateUiElements();
            // Forces a layout pass so ContentRow.ActualHeight reflects the populated texts before
            // it is saved.
            UpdateLayout();
             _tempHeightOfContentRow = ContentRow.ActualHeight;
            // These subscriptions are removed in OnNavigatingFrom; without that, each visit would
            // add another pair of handlers.
            InputPane.GetForCurrentView().Showing += OnInputPanel_Showing;
           
            InputPane.GetForCurrentView().Hiding += OnInputPanel_Hiding;
            base.OnNavigatedTo(e);
        }
        
       
        /// <summary>
        /// Overrides <see cref="Page.OnNavigatingFrom" />.
        /// </summary>
        /// <param name="e">
        /// Event data for the event.
        /// </param>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            _IsKeypadOpen = false;
            InputPane.GetForCurrentView().Showing -= OnInputPanel_Showing;
            InputPane.GetForCurrentView().Hiding -= OnInputPanel_Hiding;
            base.OnNavigatingFrom(e);
        }


        /// <summary>
        /// This event is trigerred when a particular size of the page is changed.
        /// </summary>
        protected override void OnDormevoPageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnDormevoPageSizeChanged(sender, e);
            // Each view state measures the title once, the first time it is seen, and later
            // resizes reuse that width. Example: the first snapped layout measures 300, so a later
            // snapped resize to 320 wide calls SetHeaderTitle(300, 320).
            switch (ApplicationView.Value)
            {
                case ApplicationViewState.Snapped:
                    _snapViewTitleWidth = _snapViewTitleWidth == 0
                        ? TitleLabel.ActualWidth
                        : _snapViewTitleWidth;
                    TitleLabel.Text = SetHeaderTitle(_snapViewTitleWidth, e.NewSize.Width);
                    break;
                case ApplicationViewState.Filled:
                    _fillViewTitleWidth = _fillViewTitleWidth == 0
                        ? TitleLabel.ActualWidth
                        : _fillViewTitleWidth;
                    TitleLabel.Text = SetHeaderTitle(_fillViewTitleWidth, e.NewSize.Width);
                    break;
                case ApplicationViewState.FullScreenLandscape:
                    _fullViewTitleWidth = _fullViewTitleWidth == 0
                        ? TitleLabel.ActualWidth
                        : _fullViewTitleWidth;
                    TitleLabel.Text = SetHeaderTitle(_fullViewTitleWidth, e.NewSize.Width);
                    break;
                case ApplicationViewState.FullScreenPortrait:
                    _portraitViewTitleWidth = _portraitViewTitleWidth == 0
                        ? TitleLabel.ActualWidth
                        : _portraitViewTitleWidth;
                    TitleLabel.Text = SetHeaderTitle(_portraitViewTitleWidth, e.NewSize.Width);
                    break;
            }
            //Force-close the child window when "Snap" state is changed
            if (_popup != null && _popup.IsOpen)
            {
                _popup.IsOpen = false;
                // Dropping the reference makes CreatePopUp build a new Popup next time.
                _popup = null;
            }
        }

        private void OnInputPanel_Showing(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            _IsKeypadOpen = true;
            args.EnsuredFocusedElementInView = true;
            // OccludedRect is the screen area covered by the keyboard.
            Rect rect = InputPane.GetForCurrentView().OccludedRect;
            // Maps the grid's margin-origin rectangle into root visual coordinates so it can be
            // compared with the keyboard rectangle.
            GeneralTransform transform = ViewGrid.TransformToVisual((UIElement)_parent.RootVisual);
            var ViewGridSourceRect = new Rect(
                new Point(ViewGrid.Margin.Left, ViewGrid.Margin.Top),
                ViewGrid.RenderSize);
            Rect ViewGridBounds = transform.TransformBounds(ViewGridSourceRect);

            // Positive when the grid's bottom lies below the keyboard's top; for example, a bottom
            // of 700 and a keyboard top of 500 give 200, so the page is adjusted.
            double bottomOffsetAdjustment = ViewGridBounds.Bottom - rect.Top;

            var loginControlPoint = transform.TransformPoint(new Point(0, 0));
            // The y at which the grid would end exactly at the keyboard top; for example, 500 -
            // 400 = 100. It becomes the frame's top margin below.
            double viewGridLocation = rect.Top - ViewGrid.ActualHeight;

            if (bottomOffsetAdjustment > 0)
            {
                ((RootGrid.Parent as Page).Parent as Frame).VerticalAlignment = VerticalAlignment.Top;
                ScrollView.VerticalScrollMode = ScrollMode.Enabled;
                // Row height is the keyboard top minus header, footer and that offset; for
                // example, 500 - 60 - 40 - 100 = 300. Scrolling is enabled so the remaining
                // content can still be reached.
                ContentRow.Height = new GridLength((rect.Top - HeaderGrid.ActualHeight-FooterGrid.ActualHeight- viewGridLocation));
                ((RootGrid.Parent as Page).Parent as Frame).Margin = new Thickness(0, viewGridLocation, 0, 0);
            }
        }
        private void OnInputPanel_Hiding(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            // Undoes each change made by the Showing handler: centred alignment, zero margin,
            // automatic scrolling and the saved row height.
            _IsKeypadOpen = false;
            ((RootGrid.Parent as Page).Parent as Frame).VerticalAlignment = VerticalAlignment.Center;
            ((RootGrid.Parent as Page).Parent as Frame).Margin = new Thickness(0, 0, 0, 0);
            ScrollView.VerticalScrollMode = ScrollMode.Auto;
            ContentRow.Height = new GridLength(_tempHeightOfContentRow);
        }
        #endregion

        #region Button_Clicked Events
        /// <summary>
        /// Generates the event when <see cref="OnSignInButton_Tapped" /> is tapped.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void OnSignInButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // With a null or empty password, the tap does nothing.
            if (!string.IsNullOrEmpty(_viewModel.Password))
            {
                // Link mode passes the container's ConfirmUserPageMode to SignIn; the other mode
                // uses the UserExists use case with false.
                if (_parent.LinkAccountPageMode == NoaUiInternal.LinkAccountUi)
                {
                    HideError();
                    Logger.Log(this, "Start : Use case : Link Account");
                    _viewModel.SignIn(NoaUiInternal.LinkAccountUi, _parent.ConfirmUserPageMode)
                        .ContinueWith(task =>
                            {
                                // The continuation runs on the captured UI context, so
                                // OnSignInCompleted can touch controls. A faulted task matches
                                // neither branch and leaves the page as it is.
                                if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                                {
                                    OnSignInCompleted(task.Result);
                                }
                                else if (task.Status == System.Threading.Tasks.TaskStatus.Canceled)
                                {
                                    _parent.Close();
                                }
                            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    HideError();
                    Logger.Log(this, "Start : Use case : Sign In User Exists");
                    _viewModel.SignIn(NoaUiInternal.UserExists, false)
                        .ContinueWith(task =>
                            {
                                if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                                {
                                    OnSignInCompleted(task.Result);
                                }
                                else if (task.Status == System.Threading.Tasks.TaskStatus.Canceled)
                                {
                                    _parent.Close();
                                }
                            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }
        /// <summary>
        /// Respond to sign in events.
        /// </summary>
        /// <param name="error">
        /// The <see cref="NoaError" /> containing error code use case.
        /// </param>
        private void OnSignInCompleted(NoaErrorPrivate error)
        {
            // Success closes any popup and the container, TermsNotAccepted opens the terms update
            // UI, and every other error goes to ShowError.
            if (error == NoaErrorPrivate.Success)
            {
                if (_popup != null)
                {
                    _popup.IsOpen = false;
                }
                _parent.Close();
                return;
            }
            if (error == NoaErrorPrivate.TermsNotAccepted)
            {
                _parent.LaunchUi(NoaUiInternal.TermsUpdate, null);
                return;
            }

            ShowError(error);
        }
        /// <summary>
        /// Generates the event when <see cref="OnCancelButton_Tapped" /> is tapped.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void OnCancelButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (_parent.LinkAccountPageMode == NoaUiInternal.LinkAccountUi)
            {
                this.Focus(FocusState.Programmatic);
                // A tap while the keyboard is open only moves focus to the page; the popup opens
                // only when the keyboard is closed.
                if (_IsKeypadOpen == false)
                {
                    PageMode = NoaUiInternal.LinkAccountUi;
                    CreatePopUp();
                }
                
            }
            else
            {
                // Outside link mode, cancelling just steps back one page through the container.
                _parent.GoBack(1);
            }
        }
        /// <summary>
        /// Generated by IDontKnowMyPassword click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnIDontKnowMyPasswordLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The progress flag stays set while the browser launch is awaited.
                _viewModel.IsOperationInProgress = true;
                var resetUrl = ClientConfiguration.ServerUrl + "acct/passwordReminder";
                // A URI that is not absolute makes the Uri constructor throw, which the catch
                // below handles.
                var result = await Windows.System.Launcher.LaunchUriAsync(new Uri(resetUrl, UriKind.Absolute));
                _viewModel.IsOperationInProgress = false;
                // LaunchUriAsync returns false when the launch did not happen; that shows the
                // error screen.
                if (!result)
                {
                    _parent.LaunchUi(NoaUiInternal.ErrorScreen, null);
                }
            }
            catch
            {
                _parent.LaunchUi(NoaUiInternal.ErrorScreen, null);
            }
        }

        /// <summary>
        /// Display the error in the UI
        /// </summary>
        /// <param name="error"></param>
        private void ShowError(NoaErrorPrivate error)
        {
            // Hiding first ensures only one error block is visible.
            HideError();
            // Network and clock-sync errors use their own rows with the mapped message text; any
            // other error expands the general error rows without setting text here.
            if (error == NoaErrorPrivate.NetworkUnavailable || error == NoaErrorPrivate.DeviceTimeOutOfSync)
            {
                NetworkErrorRow1.MinHeight = 25;
                NetworkErrorRow1.Height = GridLength.Auto;
                NetworkErrorRow2.Height = new GridLength(8);
                NetworkErrorLabel.Text = error.MapErrorToString();
            }
            else
            {
                ErrorRow1.MinHeight = 28;
                ErrorRow1.Height = GridLength.Auto;
                ErrorRow2.Height = new GridLength(5);
            }
        }

        /// <summary>
        /// Hide the error in UI
        /// </summary>
        private void HideError()
        {
            // MinHeight is zeroed as well, because a MinHeight left over from ShowError would keep
            // a zero-height row visible.
            NetworkErrorRow1.MinHeight = ErrorRow1.MinHeight = 0;
            NetworkErrorRow1.Height = NetworkErrorRow2.Height = new GridLength(0);
            ErrorRow1.Height = ErrorRow2.Height = new GridLength(0);
        }
        #endregion

        private void OnKeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter submits only when the view model enables the sign-in button; the handler is
            // then invoked with null arguments, which it does not read.
            if (e.Key == VirtualKey.Enter)
            {
                if (_viewModel.IsSignInButtonEnabled)
                {
                    SignInButton.Focus(FocusState.Programmatic);
                    this.OnSignInButton_Tapped(null, null);
                }
            }
        }

        private void CreatePopUp()
        {
            // The Popup object is reused, but each call gives it a new PopUpUi child.
            if (_popup == null)
            {
                _popup = new Popup();
            }
            PopUpUi newUi = new PopUpUi(PopUpType.AreYouSure, this, _viewModel.AuthData.PartnerName);
            _popup.Child = newUi;
            // Light dismiss lets a tap outside the popup close it.
            _popup.IsLightDismissEnabled = true;
            // The base class helper is called with the layout elements before IsOpen is set to
            // true.
            CreatePopup(HeaderGrid, ContentGrid, _parent, _popup, SignInButton);
            _popup.IsOpen = true;
        }
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled suppresses the context menu.
            e.Handled = true;
        }
        private void PasswordFieldGotFocus(object sender, RoutedEventArgs e)
        {
            // In snapped view only, scrolls so LinkInfoOneLabel's top, measured relative to
            // ContentGrid, becomes the offset; for example, a label at y = 120 gives an offset of
            // 120.
            if (ApplicationView.Value == ApplicationViewState.Snapped)
            {
                var transform = LinkInfoOneLabel.TransformToVisual(ContentGrid);
                var loginControlPoint = transform.TransformPoint(new Point(0, 0));
                ScrollView.ScrollToVerticalOffset(loginControlPoint.Y);
            }
        }
        internal void PopulateUiElements()
        {
            // Link mode builds the greeting from the first name, shows the link labels, hides the
            // user-exists labels and uses a minimum row height of 38. The other branch shows a
            // plain sign-in header, swaps the visibility and uses 24.
            if (_parent.LinkAccountPageMode == NoaUiInternal.LinkAccountUi)
            {
                _viewModel.Header = string.Format(StringResourceLoader
                        .GetStringResource("w8_sso_Idpconsent_header_hello"),
                                                              _viewModel.AuthData.FirstName);
                _viewModel.InfoOne = string.Format(StringResourceLoader
                    .GetStringResource("w8_sso_idp_txtlabel_emailassociated01"),_viewModel.AuthData.EmailOrUserName);
                // The error text joins the header and body resource strings with a single space.
                _viewModel.ErrorInfo = StringResourceLoader
                    .GetStringResource("w8_error_signin_password_incorrect_header/Text") + " " +
                StringResourceLoader
                    .GetStringResource("w8_error_signin_password_incorrect_text");
                    LinkInfoTwoLabel.Text = StringResourceLoader
                    .GetStringResource("w8_sso_idp_txtlabel_emailassociated_linkID/Text");
                UserExistsHeaderLabel.Visibility = UserExistsInfoOneLabel.Visibility = 
                UserExistsInfoTwoLabel.Visibility = Visibility.Collapsed;
                LinkHeaderLabel.Visibility = LinkInfoOneLabel.Visibility =
                LinkInfoTwoLabel.Visibility = Visibility.Visible;
                InfoLabel1Row.MinHeight = 38;
                    
            }
            else
            {
                _viewModel.Header = StringResourceLoader
                    .GetStringResource("w8_sso_txtlabel_signin/Text"); ;
                _viewModel.InfoOne = string.Format(StringResourceLoader
                .GetStringResource("w8_sso_idp_txtlabel_emailassociated01"), _viewModel.AuthData.EmailOrUserName);
                _viewModel.ErrorInfo = StringResourceLoader
                    .GetStringResource("w8_error_signin_password_incorrect_header/Text") + " " +
                StringResourceLoader
                    .GetStringResource("w8_error_signin_password_incorrect_text");
                    UserExistsInfoTwoLabel.Text = StringResourceLoader
                    .GetStringResource("w8_sso_txtlabel_emailassociated02/Text");
                LinkHeaderLabel.Visibility = LinkInfoOneLabel.Visibility =
                LinkInfoTwoLabel.Visibility = Visibility.Collapsed;
                UserExistsHeaderLabel.Visibility = UserExistsInfoOneLabel.Visibility =
                UserExistsInfoTwoLabel.Visibility = Visibility.Visible;
                InfoLabel1Row.MinHeight = 24;
            }
        }
    }
}
