/*
 * Collects a user name or email and a password, passes them to the view model's sign-in task, and
 * routes to the next screen based on the returned error code. The code reshapes the layout while
 * the on-screen keyboard is showing: it pins the hosting frame to the top, shrinks the content row
 * and enables scrolling, then undoes this when the keyboard hides. Cancel and terms-link taps made
 * while the keyboard is open are held in flags and acted on in the hiding handler, after the
 * layout is restored. Keyboard handlers are attached in OnNavigatedTo and detached in
 * OnNavigatingFrom, and _parent is only assigned on navigation.
 */
using System;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.View
{
    public sealed partial class IdpSignInUi : DormevoPage
    {
        /// <summary>
        /// Assigned in OnNavigatedTo and used by nearly every handler for navigation, closing and
        /// popup placement.
        /// </summary>
        ViewContainer _parent;
        IdpSignInUiViewModel _viewModel;
        /// <summary>
        /// One popup instance is reused by CreatePopUp until a page resize closes it and sets this
        /// back to null.
        /// </summary>
        Popup _popup;

        /// <summary>
        /// Records the type of the most recently opened popup.
        /// </summary>
        PopUpType _popUpType;

        /// <summary>
        /// The content row height captured on navigation, restored when the keyboard hides.
        /// </summary>
        double _tempHeightOfContentRow;

        /// <summary>
        /// True between the keyboard's Showing and Hiding events; set to false again on navigation
        /// in both directions.
        /// </summary>
        bool _IsKeypadOpen = false;
        bool _IsWeCareTapped = false;
        bool _IsCancelButtonTapped = false;

        /// <summary>
        /// Created fresh for each sign-in attempt and passed on to the link-account or
        /// shadow-account screen.
        /// </summary>
        AuthenticationData _authData;

        public IdpSignInUi()
        {
            this.InitializeComponent();
            // The view model comes from the locator rather than being constructed here, and it is
            // also the binding source for the XAML.
            this.DataContext = _viewModel = ViewModelLocator.GetViewModelInstance(NoaUiInternal.IdpSignInUi) as IdpSignInUiViewModel;
            String LearnMoreText = StringResourceLoader.GetStringResource("w8_sso_txtlink_fed_learnmore/Content");
            this.LearnMoreLink.Text = LearnMoreText;
            
            // Starts with every error row collapsed to zero height.
            HideError();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _IsKeypadOpen = false;
            _parent = ViewContainer.GetInstance();
            // Forces a layout pass so ContentRow.ActualHeight holds the measured value before it
            // is saved.
            UpdateLayout();

            _tempHeightOfContentRow = ContentRow.ActualHeight;
            InputPane.GetForCurrentView().Showing += OnInputPanel_Showing;
            InputPane.GetForCurrentView().Hiding += OnInputPanel_Hiding;
            base.OnNavigatedTo(e);

        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            _IsKeypadOpen = false;
            // Clears the password so it is not kept when the page is left.
            _viewModel.Password = String.Empty;
            InputPane.GetForCurrentView().Showing -= OnInputPanel_Showing;
            InputPane.GetForCurrentView().Hiding -= OnInputPanel_Hiding;
            base.OnNavigatingFrom(e);
        }

        protected override void OnDormevoPageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnDormevoPageSizeChanged(sender, e);

            // Closes and drops an open popup on resize, so the next CreatePopUp builds and places
            // a new one against the new layout.
            if (_popup != null && _popup.IsOpen)
            {
                _popup.IsOpen = false;
                _popup = null;
            }
        }

        void OnInputPanel_Showing(Windows.UI.ViewManagement.InputPane sender, Windows.UI.ViewManagement.InputPaneVisibilityEventArgs args)
        {
            Windows.UI.ViewManagement.InputPane inputPane = Windows.UI.ViewManagement.InputPane.GetForCurrentView();

            _IsKeypadOpen = true;
            args.EnsuredFocusedElementInView = true;            
            Windows.Foundation.Rect OccludedRect = inputPane.OccludedRect;

            // Maps the page grid's bounds into root-visual coordinates so they can be compared
            // with the keyboard's occluded rectangle.
            GeneralTransform generalTransform = ViewGrid.TransformToVisual(_parent.RootVisual);
            Rect newRect = generalTransform.TransformBounds(
                new Rect(
                    new Point(ViewGrid.Margin.Left, ViewGrid.Margin.Top),
                    ViewGrid.RenderSize));
            // How far the grid's bottom reaches below the keyboard's top. For example, a bottom at
            // 700 and a keyboard top at 500 gives 200, so the layout is adjusted.
            double intersect = newRect.Bottom - OccludedRect.Top;            
            // The top offset that puts the grid's bottom exactly on the keyboard's top. For
            // example, 500 minus a grid height of 400 gives 100.
            double DormevoTop = OccludedRect.Top - ViewGrid.ActualHeight;
           
            
            if (intersect > 0)
            {
                (((RootGrid.Parent as Page).Parent) as Frame).VerticalAlignment = VerticalAlignment.Top;
                ScrollView.VerticalScrollMode = ScrollMode.Enabled;
                // With the numbers above and a header of 60 and footer of 40, the row becomes 500
                // - 60 - 40 - 100 = 300. Header, content and footer then fill the grid's 400 and
                // scroll inside it.
                ContentRow.Height = new GridLength(OccludedRect.Top - HeaderGrid.ActualHeight - FooterGrid.ActualHeight - DormevoTop);             
                (((RootGrid.Parent as Page).Parent) as Frame).Margin = new Thickness(0, DormevoTop, 0, 0);
            }
            

        }
        void OnInputPanel_Hiding(Windows.UI.ViewManagement.InputPane sender, Windows.UI.ViewManagement.InputPaneVisibilityEventArgs args)
        {
            // Undoes every change made in OnInputPanel_Showing before any deferred navigation
            // runs.
            _IsKeypadOpen = false;            
            (((RootGrid.Parent as Page).Parent) as Frame).VerticalAlignment = VerticalAlignment.Center;
            (((RootGrid.Parent as Page).Parent) as Frame).Margin = new Thickness(0, 0, 0, 0);
            ScrollView.VerticalScrollMode = ScrollMode.Auto;
            ContentRow.Height = new GridLength(_tempHeightOfContentRow);
            
            
            // Still set only when the terms link was tapped while the keyboard was open; with the
            // keyboard closed the link has launched WeCare and cleared it.
            if (_IsWeCareTapped)
            {
                _IsWeCareTapped = false;
                _parent.LaunchUi(NoaUiInternal.WeCare,null,null);
            }

            // A cancel tap made while the keyboard was open is completed here, once the layout is
            // back to normal.
            if (_IsCancelButtonTapped)
            {
                _IsCancelButtonTapped = false;
                _parent.GoBack(1);
            }

        }

        private void OnSignInButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // With either field empty the tap does nothing and shows no error.
            if (!String.IsNullOrEmpty(_viewModel.EmailOrUserName) && !String.IsNullOrEmpty(_viewModel.Password))
            {
                //Hide Warning messages
                HideError();

                Logger.Log(this, "Start : Use case : IDP ReturningUser Signin");
                Logger.Log(this, "Start : Signin");

                _authData = new AuthenticationData();

                // The second argument is true when the parent is in ConfirmUser mode. The
                // continuation runs on the UI context so it can touch controls. A faulted task
                // matches neither branch and leaves the page unchanged.
                _viewModel.SignIn(_authData, _parent.UiMode == NoaUiInternal.ConfirmUser).ContinueWith((task) =>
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

        private void OnSignInCompleted(NoaErrorPrivate error)
        {
            // Closes the popup only for the outcomes that leave this page through account
            // handling.
            if (error == NoaErrorPrivate.Ok || error == NoaErrorPrivate.NokiaAccountFound || error == NoaErrorPrivate.NokiaAccountNotFound)
            {
                if (_popup != null)
                {
                    _popup.IsOpen = false;
                }
            }

            if (error == NoaErrorPrivate.Ok)
            {
                _parent.Close();
            }
            else if (error == NoaErrorPrivate.NokiaAccountFound)
            {
                this.PageMode = NoaUiInternal.LinkAccountUi;

                _parent.LaunchUi(NoaUiInternal.LinkAccountUi, _authData, null);
            }
            else if (error == NoaErrorPrivate.NokiaAccountNotFound)
            {
                // When the marketing consent type is still unknown, the comm-options variant is
                // fetched before moving to the shadow-account screen. Otherwise the code moves on
                // directly.
                if (MasterViewModel.GetInstance().MarketingConsentType == ConsentType.Unknown)
                {
                    _viewModel.FetchCommOptionsVariant().ContinueWith((task) =>
                        {
                            if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                            {
                                OnCommOptionsVariantFetchCompleted();
                            }
                            else if (task.Status == System.Threading.Tasks.TaskStatus.Canceled)
                            {
                                _parent.Close();
                            }
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    OnCommOptionsVariantFetchCompleted();
                }
            }
            else if (error == NoaErrorPrivate.TermsNotAccepted)
            {
                // Terms not accepted goes to the terms-update screen without closing the popup.
                _parent.LaunchUi(NoaUiInternal.TermsUpdate, null, null);
            }
            else
            {
                ShowError(error);
            }
        }

        private void OnCommOptionsVariantFetchCompleted()
        {
            // Sets PageMode before launching, matching the link-account branch above.
            this.PageMode = NoaUiInternal.ShadowAccountUi;

            _parent.LaunchUi(NoaUiInternal.ShadowAccountUi, _authData, null);
        }

        private void OnCancelButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The tap is deferred to OnInputPanel_Hiding so the back navigation happens after the
            // keyboard layout is undone.
            if (_IsKeypadOpen)
            {
                _IsCancelButtonTapped = true;
                return;
            }
            _parent.GoBack(1);
        }

        private void ShowError(NoaErrorPrivate error)
        {
            // Collapses all error rows first, so at most one error group is visible.
            HideError();

            switch (error)
            {
                case NoaErrorPrivate.NetworkUnavailable:
                case NoaErrorPrivate.DeviceTimeOutOfSync:
                    {
                        // An error row pair is expanded by giving the message row a 28-unit
                        // minimum with auto height and a 5-unit spacer.
                        NetworkErrorRow1.MinHeight = 28;
                        NetworkErrorRow1.Height = GridLength.Auto;
                        NetworkErrorRow2.Height = new GridLength(5);

                        NetworkErrorLabel.Text = NoaUtility.MapErrorToString(error);
                        break;
                    }

                case NoaErrorPrivate.LoginNeedsApproval:
                    {
                        // A login that needs approval also disables the user name field.
                        UserNameField.IsEnabled = false;

                        TwoFactorAuthenticationErrorRow1.MinHeight = 28;
                        TwoFactorAuthenticationErrorRow1.Height = GridLength.Auto;
                        TwoFactorAuthenticationErrorRow2.Height = new GridLength(5);
                        break;
                    }

                case NoaErrorPrivate.ConfirmUserAccountMismatch:
                    {
                        // An account mismatch shows no inline error. It relaunches the ConfirmUser
                        // screen and passes the error along.
                        _parent.LaunchUi(NoaUiInternal.ConfirmUser, null, NoaErrorPrivate.ConfirmUserAccountMismatch);
                        break;
                    }

                default:
                    {
                        ErrorRow1.MinHeight = 28;
                        ErrorRow1.Height = GridLength.Auto;
                        ErrorRow2.Height = new GridLength(5);
                        break;
                    }
            }

            ScrollView.VerticalScrollMode = ScrollMode.Auto;
        }

        private void HideError()
        {
            // Zeroing MinHeight is needed as well as Height, because ShowError raised the minimum
            // to 28.
            NetworkErrorRow1.MinHeight = ErrorRow1.MinHeight = TwoFactorAuthenticationErrorRow1.MinHeight = 0;
            NetworkErrorRow1.Height = ErrorRow1.Height = TwoFactorAuthenticationErrorRow1.Height = new GridLength(0);
            NetworkErrorRow2.Height = ErrorRow2.Height = TwoFactorAuthenticationErrorRow2.Height = new GridLength(0);
        }

        private void OnKeyUp(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Only the user name box is copied to the view model on each key-up.
                if (textBox.Name == UserNameField.Name)
                {
                    _viewModel.EmailOrUserName = UserNameField.Text;
                }
            }
            // This is for adding functionality for enter key pressed
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                // Enter signs in when the view model allows it. The handler is called with null
                // arguments, which it does not read.
                if (_viewModel.IsSignInButtonEnabled == true)
                {
                    SignInButton.Focus(FocusState.Programmatic);                    
                    OnSignInButton_Tapped(null, null);
                }
                else
                {
                    // Otherwise Enter moves focus from the user name box to the password box when
                    // the user name box has any focus state other than unfocused.
                    if ((UserNameField.FocusState == FocusState.Keyboard) || (UserNameField.FocusState == FocusState.Pointer) || (UserNameField.FocusState == FocusState.Programmatic))
                    {
                        PasswordField.Focus(FocusState.Programmatic);
                    }
                }
            }

        }

        private void OnLearnMoreLink_Tapped(object sender, TappedRoutedEventArgs e)
        {
            this.Focus(FocusState.Programmatic);
            // The popup opens only while the keyboard is closed. Otherwise the tap only moves
            // focus to the page.
            if (!_IsKeypadOpen)
            {
                e.Handled = true;
                CreatePopUp(PopUpType.PermissionToShare);
            }
        }

        private void CreatePopUp(PopUpType popUpType)
        {
            if (_popup == null)
            {
                _popup = new Popup();
            }

            String partnerName = _viewModel.PartnerName;
            // A new child is built on every call, carrying the popup type and the view model's
            // partner name.
            _popup.Child = new PopUpUi(popUpType, null,partnerName);

            _popup.IsLightDismissEnabled = true;
            // Hands the header, content grid, parent and link to the base helper CreatePopup
            // before the popup is opened.
            CreatePopup(HeaderGrid,ContentGrid, _parent, _popup, LearnMoreLink);

            _popup.IsOpen = true;
            _popUpType = popUpType;
        }
        private void NokiaTermsLink_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the check. If the keyboard is open, OnInputPanel_Hiding
            // launches WeCare after the layout is restored; otherwise it is cleared and WeCare
            // launched here.
            _IsWeCareTapped = true;
            this.Focus(FocusState.Programmatic);
            if (!_IsKeypadOpen)
            {
                _IsWeCareTapped = false;
                _parent.LaunchUi(NoaUiInternal.WeCare, null, null);
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled suppresses the context menu on the element that raised it.
            e.Handled = true;
        }
                
        /// <summary>
        /// Pointer handlers for text links; the cast requires the sender to be a TextBlock.
        /// </summary>
        private void EnableHyperLinkSelectColor(object sender, PointerRoutedEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.MediumPurple);
        }

        /// <summary>
        /// Sets the link back to a fixed opaque color when the pointer leaves or is released.
        /// </summary>
        private void DisableHyperLinkSelectColor(object sender, PointerRoutedEventArgs e)
        {

            ((TextBlock)sender).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255,18,65,145));
        }
    }
}
