/*
 * Hosts the SDK's modal screens in one frame layered over the client's ParentGrid, and navigates
 * that frame to the page for each requested NoaUiInternal value. LaunchUi builds the overlay
 * through CreateUiGrid on first use, counts each screen it opens and sets mode flags such as
 * UiMode, LinkAccountPageMode and CreateAccountPageMode before navigating. GoBack and Close pop
 * screens against that counter. Close then detaches the frame and grid from ParentGrid, so the
 * next LaunchUi builds them again. SignInTask is not stored here but on the MasterViewModel
 * singleton.
 */
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.View;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;
using LandingScreen = Nokia.Dormevo.Sdk.View.LandingScreen; // the Windows sign-in screen (Nokia.Noa.Sdk.View holds the phone one)

namespace Nokia.Noa.Sdk.Core
{
    internal class ViewContainer
    {
        /// <summary>
        /// Single shared instance, created on the first GetInstance call.
        /// </summary>
        static ViewContainer _viewContainer;
        Frame _parentFrame;
        /// <summary>
        /// Screens pushed by LaunchUi and not yet popped; Close keeps popping until this reaches
        /// zero.
        /// </summary>
        int _numberOfUiOpened;
        Grid _rootGrid;
        /// <summary>
        /// True only while Close is unwinding the screens, then reset to false.
        /// </summary>
        internal bool CloseUi = false;

        internal UIElement RootVisual
        {
            // Before CreateUiGrid runs, and again after Close, both fields are null, so this
            // returns null.
            get { return _rootGrid == null ? _parentFrame : _rootGrid; }
        }

        internal NoaUiInternal UiMode { get; set; }

        internal NoaUiInternal LinkAccountPageMode { get; set; }

        internal NoaUiInternal CreateAccountPageMode { get; set; }

        internal bool ConfirmUserPageMode { get; set; }

        internal bool IsReauthUiOpenedFirst { get; set; }

        /// <summary>
        /// Reads and writes go straight to the MasterViewModel singleton; this class keeps no copy.
        /// </summary>
        internal TaskCompletionSource<NoaErrorPrivate> SignInTask
        {
            get { return MasterViewModel.GetInstance().SignInTask; }
            set
            {
                MasterViewModel.GetInstance().SignInTask = value;
            }
        }

        private ViewContainer()
        {
            IsReauthUiOpenedFirst = false;
            // The Captcha case later overwrites this mode, and nothing in this class sets it back
            // to CreateAccount.
            CreateAccountPageMode = NoaUiInternal.CreateAccount;
        }

        internal static ViewContainer GetInstance()
        {
            return _viewContainer ?? (_viewContainer = new ViewContainer());
        }

        internal void LaunchUi(NoaUiInternal uiType, AuthenticationData authData = null, object additionalParameter = null)
        {
            // Must run before the switch: it creates _parentFrame on first use and throws if the
            // client has not supplied ParentGrid.
            CreateUiGrid();
            // Raised once per call, matching one GoBack step when Close unwinds.
            _numberOfUiOpened++;
            bool isLoaded = false;
            switch (uiType)
            {
                case NoaUiInternal.IdpSignInUi:
                    isLoaded = _parentFrame.Navigate(typeof(IdpSignInUi));
                    break;

                case NoaUiInternal.IdpWebUi:
                    isLoaded = _parentFrame.Navigate(typeof(IdpWebUi));
                    break;

                // ReauthScreen and LandingScreen open the same sign-in page and differ only in
                // UiMode; IsReauthUiOpenedFirst stays true until Close.
                case NoaUiInternal.ReauthScreen:
                    IsReauthUiOpenedFirst = true;
                    UiMode = uiType;
                    isLoaded = _parentFrame.Navigate(typeof(LandingScreen));
                    break;

                case NoaUiInternal.LandingScreen:
                    UiMode = uiType;
                    isLoaded = _parentFrame.Navigate(typeof(LandingScreen));
                    break;

                // UserExists and LinkAccountUi open the same page with the auth data; only
                // LinkAccountPageMode differs.
                case NoaUiInternal.UserExists:
                    LinkAccountPageMode = NoaUiInternal.UserExists;
                    isLoaded = _parentFrame.Navigate(typeof(LinkAccountUi), authData);
                    break;

                case NoaUiInternal.LinkAccountUi:
                    LinkAccountPageMode = NoaUiInternal.LinkAccountUi;
                    isLoaded = _parentFrame.Navigate(typeof(LinkAccountUi), authData);
                    break;

                case NoaUiInternal.ShadowAccountUi:
                    isLoaded = _parentFrame.Navigate(typeof(ShadowAccountUi), authData);
                    break;

                case NoaUiInternal.SplashScreen:
                    isLoaded = _parentFrame.Navigate(typeof(SplashScreen));
                    break;

                case NoaUiInternal.TermsUpdate:
                    isLoaded = _parentFrame.Navigate(typeof(TermsUpdate));
                    break;

                case NoaUiInternal.WeCare:
                    isLoaded = _parentFrame.Navigate(typeof(WeCare));
                    break;

                case NoaUiInternal.ErrorScreen:
                    isLoaded = _parentFrame.Navigate(typeof(ErrorScreen), additionalParameter);
                    break;

                case NoaUiInternal.CreateAccount:
                    isLoaded = _parentFrame.Navigate(typeof(CreateAccount));
                    break;

                // Same page as CreateAccount, switched to its captcha mode through
                // CreateAccountPageMode.
                case NoaUiInternal.Captcha:
                    CreateAccountPageMode = NoaUiInternal.Captcha;
                    isLoaded = _parentFrame.Navigate(typeof(CreateAccount));
                    break;

                // Reuses LandingScreen, handing additionalParameter to the page as the navigation
                // parameter.
                case NoaUiInternal.ConfirmUser:
                    UiMode = uiType;
                    isLoaded = _parentFrame.Navigate(typeof(LandingScreen), additionalParameter);
                    break;
            }

            // Also reached for a value that no case matches, because isLoaded then stays false.
            if (!isLoaded)
            {
                throw new NoaException(NoaError.FailedToCreateUi, uiType.ToString());
            }
        }

        /// <summary>
        /// Pops numberOfUiToClose screens. For example, GoBack(2) lowers the counter by 2 and steps
        /// the frame back twice where its back stack allows.
        /// </summary>
        internal void GoBack(int numberOfUiToClose = 1)
        {
            while (numberOfUiToClose-- > 0)
            {
                _numberOfUiOpened--;
                if (_parentFrame.CanGoBack)
                {
                    _parentFrame.GoBack();
                }
            }
        }

        /// <summary>
        /// Pops every counted screen one at a time, then removes the frame from the overlay grid
        /// and the grid from ParentGrid.
        /// </summary>
        internal void Close()
        {
            IsReauthUiOpenedFirst = false;
            CloseUi = true;
            while (_numberOfUiOpened > 0)
            {
                GoBack();
            }
            if (_rootGrid != null)
            {
                // Setting _parentFrame to null is what makes CreateUiGrid build a fresh overlay on
                // the next launch.
                _rootGrid.Children.Remove(_parentFrame);
                _parentFrame = null;

                ClientSession.ParentGrid.Children.Remove(_rootGrid);
                _rootGrid = null;
            }
            CloseUi = false;
        }

        private void CreateUiGrid()
        {
            // Builds the overlay only when no frame exists; later calls reuse the current frame.
            if (_parentFrame == null && ClientSession.ParentGrid != null)
            {
                // An alpha of 115 out of 255 gives a partly transparent dark layer over the
                // client's content.
                _rootGrid = new Grid() { Background = new SolidColorBrush(Color.FromArgb(115, 31, 31, 31)) };
                Frame parentFrame = new Frame() { VerticalAlignment = VerticalAlignment.Center };
                _rootGrid.Children.Add(parentFrame);
                ClientSession.ParentGrid.Children.Add(_rootGrid);
                _parentFrame = parentFrame;
            }
            else if (ClientSession.ParentGrid == null)
            {
                // Thrown whenever ParentGrid is null, even if a frame already exists.
                throw new NoaException(NoaError.InvalidClientDetails, "ParentGrid");
            }
        }
    }
}
