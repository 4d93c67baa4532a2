#define ENABLE_NAC_LOGGING
#if ENABLE_NAC_LOGGING
using Nokia.Noa.Sdk.Utilities.NAC;
#endif
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.ViewModel;


#region Namespace : Nokia.Noa.Sdk.View

namespace Nokia.Noa.Sdk.View
{
    internal partial class LandingScreen : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly FederationUiControl _fedUiControl;
        private readonly LandingScreenViewModel _viewModel;

        #region - Constructor -
        internal LandingScreen(ContainerPage parent) : base()
        {
            {
                InitializeComponent();
                _parent = parent;
                var viewmodel = parent.DataContext as MasterViewModel;
                if (viewmodel != null)
                {
                    DataContext = _viewModel = viewmodel.LandingScreenInfo;
                }
                _fedUiControl = new FederationUiControl(_parent);
                _fedUiControl.UnhandledError += (error) =>
                                                {
                                                    SystemTray.SetBackgroundColor(parent, (Color)Application.Current.Resources["PhoneChromeColor"]);
                                                    _viewModel.IsOverlayCanvasVisible = true;
                                                    ProvisioningDataErrorGrid.Visibility = Visibility.Visible;
                                                };
                federationContainer.Children.Add(_fedUiControl);
                AdjustFontSizeBasedOnResolution();
            }
        }
        #endregion


        #region - Public Methods -

        /// <summary>
        /// HandleGoBack() 
        /// Override GoBack method to handle this in case if it was learn more page and was pulled down
        /// Otherwise it would call parent page go back method.
        /// </summary>
        /// <returns></returns>
        public bool HandleGoBack()
        {
            if (_viewModel.IsLearnMoreClicked)
            {
                OnLearnMoreCloseButtonClick(null, null);
                return true;
            }
            else if (ProvisioningDataErrorGrid.Visibility == Visibility.Visible)
            {
                SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
                _viewModel.IsOverlayCanvasVisible = false;
                ProvisioningDataErrorGrid.Visibility = Visibility.Collapsed;
                return true;
            }
            else
            {
                if (!_viewModel.IsOperationInProgress && _parent.NumberOfUisOnStack == 1)
                {
                    _viewModel.FireSignInResponse(new ErrorData("errorSignInCancelled", string.Empty, string.Empty));
                }
                // parent would handle going back one page
                return _viewModel.IsOperationInProgress;
            }
        }

        /// <summary>
        /// HandleUiReloaded() 
        /// Handle when UI is reloaded escpecially after tombstoning.
        /// During this time reset appropreiately UI elements
        /// </summary>
        public void HandleUiReloaded()
        {
            if (ProvisioningDataErrorGrid.Visibility == Visibility.Visible)
            {
                SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
                _viewModel.IsOverlayCanvasVisible = false;
                ProvisioningDataErrorGrid.Visibility = Visibility.Collapsed;
                if (_fedUiControl != null)
                {
                    _fedUiControl.RetryProvisioningDownload();
                }
            }

            if (federationContainer.Children.Count > 0)
            {
                foreach (var fedControl in federationContainer.Children)
                {
                    var navigation = fedControl as INavigation;
                    if (navigation != null)
                    {
                        navigation.HandleUiReloaded();
                    }
                }
            }

            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        #endregion

       #region - Web Callback Handlers -

        /// <summary>
        /// OnPageLoaded(object sender, RoutedEventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            _viewModel.DisplayErrorInProvisioning = true;
            _viewModel.ProgressBarMessage = StringLibrary.PleaseWait;

            if (_viewModel.IsLearnMoreClicked)
            {
                OnLearnMoreLinkClick(null, null);
            }

            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];

            LayoutRoot.UpdateLayout();
            federationListControl.UpdateLayout();

            if (scrollViewer.ExtentHeight >= (_parent.pageHeightAsPerResolution - 15))
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }

            if (SignInButton.ActualHeight > CreateNewButton.ActualHeight)
            {
                CreateNewButton.Height = SignInButton.ActualHeight;
            }
            else
            {
                SignInButton.Height = CreateNewButton.ActualHeight;
            }
            if (SignInButton.ActualWidth > CreateNewButton.ActualWidth)
            {
                CreateNewButton.Width = SignInButton.ActualWidth;
            }
            else
            {
                SignInButton.Width = CreateNewButton.ActualWidth;
            }
        }

        /// <summary>
        /// OnPageUnloaded(object sender, RoutedEventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            RefreshAllLinks();
            _viewModel.ResetUiElements(false);
        }

        /// <summary>
        /// Handle signin button click - currently no validation other than empty fields
        /// If validations fails display error text
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnSignInButtonClick(object sender, RoutedEventArgs e)
        {
            NacLogger.Log("use_sgnbtnlnd", null);
            _viewModel.DisplayErrorInProvisioning = false;
            _parent.UpdateView(NoaUiInternal.SignInNormal);
        }

        /// <summary>
        /// Handle Create New button click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnCreateNewButtonClick(object sender, RoutedEventArgs e)
        {
            NacLogger.Log("use_crtbtnlnd", null);

            _viewModel.DisplayErrorInProvisioning = false;
            _viewModel.ProgressBarMessage = StringLibrary.PleaseWait;
            _viewModel.ConsentVariantRetreivalCompleted += ConsentInfoResponseHandler;
            _viewModel.IsOperationInProgress = true;
            _viewModel.IsOverlayCanvasVisible = true;
            
            _viewModel.RetreiveConsentVariantType();
        }

        /// <summary>
        /// Handle LearnMoreLink click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnLearnMoreLinkClick(object sender, RoutedEventArgs e)
        {
            NacLogger.Log("use_lmlnd", null);

            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneChromeColor"]);
            _viewModel.IsLearnMoreClicked = true;
            LearnMoreGrid.Visibility = Visibility.Visible;
            FullContent.Opacity = .7;
            _fedUiControl.IsAutoRefreshEnabled = false;
            federationListControl.IsEnabled = false;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        /// <summary>
        /// Close button click handle
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnLearnMoreCloseButtonClick(object sender, RoutedEventArgs e)
        {
            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneBackgroundColor"]);
            FullContent.Opacity = 1;
            RefreshAllLinks();
            LearnMoreGrid.Visibility = Visibility.Collapsed;
            _viewModel.IsLearnMoreClicked = false;
            _fedUiControl.IsAutoRefreshEnabled = true;
            federationListControl.IsEnabled = true;
            LayoutRoot.UpdateLayout();
            federationListControl.UpdateLayout();
            if (scrollViewer.ExtentHeight >= (_parent.pageHeightAsPerResolution - 15))
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        /// <summary>
        /// Handler from consent info service whether the consent is updated or not
        /// </summary>
        /// <param name="errorData">ErrorData</param>
        /// <param name="smcData">SingleMarketingConsentData</param>
        private void ConsentInfoResponseHandler(ErrorData errorData, SingleMarketingConsentData smcData)
        {
            if (errorData != null && errorData.ErrorCode.Equals("Device out of memory"))
            {
                // Device is running out of memory
                _parent.Close(true);
            }
            else
            {
                Dispatcher.BeginInvoke(
                    () =>
                    {
                        _viewModel.IsOperationInProgress = false;
                        _viewModel.IsOverlayCanvasVisible = false;                        
                    });
                _viewModel.ConsentVariantRetreivalCompleted -= ConsentInfoResponseHandler;
                _parent.UpdateView(NoaUiInternal.CreateAccount);
            }
        }

        /// <summary>
        /// Error Dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseProvisioningErrorDialog(object sender, RoutedEventArgs e)
        {
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            _viewModel.IsOverlayCanvasVisible = false;
            ProvisioningDataErrorGrid.Visibility = Visibility.Collapsed;
            if (_fedUiControl != null)
            {
                _fedUiControl.RetryProvisioningDownload();
            }
        }

        /// <summary>
        /// Change the url colors to black or white depending upon the theme
        /// </summary>
        private void RefreshAllLinks()
        {
            Visibility lightTheme = (Visibility)Resources["PhoneLightThemeVisibility"];
            if(lightTheme == Visibility.Visible)
            {
                LearnMoreLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                LearnMoreLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }
        #endregion

        #region - Navigation Handlers -
        /// <summary>
        /// Direct user to Recover Password page
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnDontRememberPwdClick(object sender, RoutedEventArgs e)
        {
            _parent.UpdateView(NoaUiInternal.RecoverPassword);
        }

        #endregion

        #region - Private Methods -

        /// <summary>
        /// Reduce font size from 28 to 22 when the device resolution is more 720/1280
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            var resHelper = new ResolutionHelper();
            if (resHelper.IsFullHD)
            {
                LandingScreenLabel.FontSize = LandingScreenLabel.FontSize * 0.8;
                RichText.FontSize = RichText.FontSize * 0.8; 
            }
        }
        #endregion

    }
}

#endregion
