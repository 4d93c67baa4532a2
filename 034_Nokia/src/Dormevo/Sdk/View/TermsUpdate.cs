/*
 * Shows the updated terms-of-use screen inside a ContainerPage and drives it through the
 * TermsUpdateViewModel taken from the parent's MasterViewModel. The accept button on the parent's
 * application bar subscribes OnTosUpdateCompletion and calls UpdateTosInfo. On success, that
 * handler reports a null sign-in response and closes the parent. Going back signs out and reports
 * a cancellation error instead. Clicking either hyperlink fetches both URLs through
 * RetrieveTermsAndPolicyUrl, keeps them in fields, and opens the requested one in the phone
 * browser. Each view model event handler is attached just before its request and detached first
 * thing in its completion handler.
 */
using System;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Devices;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.View;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.View
{
    internal partial class TermsUpdate : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly TermsUpdateViewModel _viewModel;

        /// <summary>
        /// Cached links; an empty string means not fetched yet, and a fetch is skipped only when
        /// both are non-empty.
        /// </summary>
        private string _termsUrl = string.Empty;
        private string _ppUrl = string.Empty;

        /// <summary>
        /// The parent bar's first button, hooked to OnAcceptButtonClick; cleared on unload so the
        /// next InitializeApplicationBar hooks it again.
        /// </summary>
        private ApplicationBarIconButton _acceptButton;


        internal TermsUpdate(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            // DataContext and _viewModel are set only when the parent's DataContext is a
            // MasterViewModel.
            var viewModel = _parent.DataContext as MasterViewModel;
            if (viewModel != null)
            {
                DataContext = _viewModel = viewModel.TermsUpdate;
            }

            // Must follow InitializeComponent, because it scales the named header, paragraph and
            // rich text elements.
            AdjustFontSizeBasedOnResolution();
        }

        /// <summary>
        /// The sign-out and cancellation response are queued on the dispatcher, so the returned
        /// flag is IsOperationInProgress as it stands when back is pressed, before those queued
        /// steps run.
        /// </summary>
        public bool HandleGoBack()
        {
            Dispatcher.BeginInvoke(() =>
            {
                NacLogger.Log("use_terde", null);
                _viewModel.SignOut();
                var error = new ErrorData("SignIn Cancelled On Terms NonAcceptance", string.Empty, string.Empty);
                _viewModel.FireSignInResponse(error);
            });
            return _viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            // Reapplies theme colors to the tray and the shared bar, and re-hooks the accept
            // button, after the UI reloads.
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
            InitializeApplicationBar();
            RefreshHyperlinkColor();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            InitializeApplicationBar();

            _viewModel.ProgressBarMessage = StringLibrary.ProgressBarIndicatorLabel1;

            // The localized label holds {0} and {1}, in that order, where the two links sit;
            // without both, the [1] lookups below have no element.
            var completeText = StringLibrary.UpdatedTermsOfUseAndPrivacyPolicyLinkLabel;
            var linkText = Regex.Split(completeText, "\\{0}");
            TosText.Text = linkText[0];
            TosText.Text = TosText.Text.Trim(' ');

            // Text between the placeholders goes to And, and text after {1} goes to End; for "Read
            // {0} and {1}." the pieces are "Read", "and" and ".".
            var ppText = Regex.Split(linkText[1], "\\{1}");
            And.Text = ppText[0];
            And.Text = And.Text.Trim(' ');

            var endText = Regex.Split(completeText, "\\{1}");
            End.Text = endText[1];
            End.Text = End.Text.Trim(' ');

            // A trailing period is moved onto the privacy link so it stays attached to it; in the
            // example above, End becomes empty.
            if (End.Text.StartsWith("."))
            {
                PPLink.Text = PPLink.Text.Insert(PPLink.Text.Length, ".");
                End.Text = End.Text.TrimStart('.', ' ');
            }

            // The bar foreground follows the theme: black on light, white on dark.
            var currentTheme = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (currentTheme == Visibility.Visible)
            {
                _parent.ApplicationBar.ForegroundColor = Colors.Black;
            }
            else
            {
                _parent.ApplicationBar.ForegroundColor = Colors.White;
            }
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        /// <summary>
        /// The bar is shared with the parent, so it is hidden and the Click handler removed when
        /// this control leaves.
        /// </summary>
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            _parent.ApplicationBar.IsVisible = false;
            if (_acceptButton != null)
            {
                _acceptButton.Click -= OnAcceptButtonClick;
                _acceptButton = null;
            }
        }

        /// <summary>
        /// Shows the shared bar and sets up button 0 once with its label and handler. It re-enables
        /// that button on every call, and drops a second button when exactly two are present.
        /// </summary>
        private void InitializeApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true;
            if (_acceptButton == null)
            {
                _acceptButton = _parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
                if (_acceptButton != null)
                {
                    _acceptButton.Text = StringLibrary.AppBarButtonTextLabel1;
                    _acceptButton.Click += OnAcceptButtonClick;
                }
            }

            if (_acceptButton != null)
            {
                _acceptButton.IsEnabled = true;
            }

            if (_parent.ApplicationBar.Buttons.Count == 2)
                _parent.ApplicationBar.Buttons.RemoveAt(1);
        }

        /// <summary>
        /// Only culture names with a dash, such as "en-GB", take the link path, since GetTosAndPp
        /// uses the part after the last dash. Other cultures only reset both links to white.
        /// </summary>
        private void OnTosOrPpLinkClick(object sender, RoutedEventArgs e)
        { 
            if (CultureInfo.CurrentCulture.Name.Contains("-"))
            {
                if (sender != null)
                {
                    // Any sender whose name differs from TosButton's is treated as the privacy
                    // policy link.
                    if (((Hyperlink)sender).Name == TosButton.Name)
                    {
                        _viewModel.IsTosRequested = true;
                        _viewModel.IsPPRequested = false;
                        // The clicked link is dimmed and the bar hidden; the error path of
                        // OnTosUrlRetreivalCompleted restores both.
                        TosLink.Foreground = (SolidColorBrush)Resources["PhoneSubtleBrush"];
                        _parent.ApplicationBar.IsVisible = false;
                    }
                    else
                    {
                        _viewModel.IsPPRequested = true;
                        _viewModel.IsTosRequested = false;
                        PPLink.Foreground = (SolidColorBrush)Resources["PhoneSubtleBrush"];
                        _parent.ApplicationBar.IsVisible = false;
                    }
                    if (string.IsNullOrEmpty(_termsUrl) || string.IsNullOrEmpty(_ppUrl))
                    {
                        GetTosAndPp();
                    }
                    else
                    {
                        OpenWebBrowser();
                    }
                }
                else
                {
                    // A null sender fetches without changing IsTosRequested or IsPPRequested, so
                    // OpenWebBrowser uses whichever flags were set before.
                    _parent.ApplicationBar.IsVisible = false;
                    GetTosAndPp();
                }
            }
            else
            {
                TosLink.Foreground = new SolidColorBrush(Colors.White);
                PPLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        private void GetTosAndPp()
        {
            _parent.ShellProgressBar.IsIndeterminate = true;
            _viewModel.IsOperationInProgress = true;
            // For "en-GB" the split yields ["en", "GB"], and "GB" is passed on.
            var locale = System.Globalization.CultureInfo.CurrentCulture.Name.Split('-');
            _viewModel.TosUrlRetreivalCompleted += OnTosUrlRetreivalCompleted;
            _viewModel.RetrieveTermsAndPolicyUrl(locale[locale.Length - 1]);
        }

        private void OnTosUrlRetreivalCompleted(ErrorData error, NokiaUrls urls)
        {
            // Detaching first keeps repeated fetches from stacking handlers on the view model
            // event.
            _viewModel.TosUrlRetreivalCompleted -= OnTosUrlRetreivalCompleted;
            if (error != null)
            {
                // An IO error closes the parent. Any other error stops the progress bar, shows the
                // bar again and restores link colors, leaving the URLs uncached.
                if (error != null && error.IsIOError())
                {
                    _parent.Close(true);
                }
                else
                {
                    _parent.ShellProgressBar.IsIndeterminate = false;
                    _parent.ApplicationBar.IsVisible = true;
                    RefreshHyperlinkColor();
                }
            }
            else
            {
                // Stored so later clicks open the browser directly without another fetch.
                _termsUrl = urls.TermsOfServiceUrl;
                _ppUrl = urls.PrivacyPolicyUrl;
                OpenWebBrowser();
            }
            _viewModel.IsOperationInProgress = false;
        }

        private void OpenWebBrowser()
        {
            var task = new WebBrowserTask();
            // IsTosRequested picks the terms link; any other state opens the privacy policy link.
            if (_viewModel.IsTosRequested)
            {
                task.Uri = new Uri(_termsUrl);
            }
            else
            {
                task.Uri = new Uri(_ppUrl);
            }
            try
            {
                task.Show();
            }
            catch (Exception exception)
            {
                // If the browser cannot be shown, the error is logged. A queued dialog then tells
                // the user, reports an "errorUnknown" sign-in response and closes the parent.
                exception.SendSystemErrorNacEvent();
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    MessageBox.Show(StringLibrary.LinkNotOpenedErrorMessage, StringLibrary.LinkNotOpenedErrorTitle, MessageBoxButton.OK);
                    _viewModel.FireSignInResponse(new ErrorData("errorUnknown", null, null));
                    _parent.Close(true);
                });
            }
        }

        private void RefreshHyperlinkColor()
        {
            // Sets both links to black on the light theme and white on the dark theme, undoing the
            // subtle brush set on click.
            var currentTheme = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (currentTheme == Visibility.Visible)
            {
                TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        private void OnAcceptButtonClick(object sender, EventArgs e)
        {
            Logger.Log(this, "Start : UseCase : TermsUpdate");
            // The handler is attached before UpdateTosInfo so the completion is caught. The button
            // stays disabled until a non-IO error re-enables it, which blocks a second request.
            _viewModel.TosUpdateCompleted += OnTosUpdateCompletion;
            _viewModel.UpdateTosInfo();
            if (_acceptButton != null)
            {
                _acceptButton.IsEnabled = false;
            }
            NacLogger.Log("use_terac", null);
        }

        private void OnTosUpdateCompletion(ErrorData data)
        {
            Logger.Log(this, "Finish : UseCase : TermsUpdate");
            _viewModel.TosUpdateCompleted -= OnTosUpdateCompletion;
            if(data==null)
            {
                // On success, the null error passed to FireSignInResponse marks sign-in as
                // complete before the parent closes.
                Dispatcher.BeginInvoke(() =>
                {
                    _viewModel.FireSignInResponse(null);
                    _parent.Close(true);
                });
            }
            else
            {
                // An IO error closes the parent; other errors leave the screen open so the user
                // can press accept again.
                if (data != null && data.IsIOError())
                {
                    _parent.Close(true);
                }
                else
                {
                    if (_acceptButton != null)
                    {
                        _acceptButton.IsEnabled = true;
                    }
                }
            }
        }

        private void AdjustFontSizeBasedOnResolution()
        {
            var resolution = new ResolutionHelper();
            // On Full HD screens the three text elements shrink to 80%, so a 30 pt font becomes 24
            // pt.
            if(resolution.IsFullHD)
            {
                TermsUpdateHeader.FontSize *= 0.8;
                Para1.FontSize *= 0.8;
                RichText.FontSize *= 0.8;
            }
        }
    }
}
