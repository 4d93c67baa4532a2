/*
 * Code-behind for a screen hosted inside ContainerPage that shows text plus terms-of-service and
 * privacy-policy links. It takes its view model from the parent's MasterViewModel and builds the
 * link sentence from a localized template on load. A link click records in the view model which
 * document was asked for. Both URLs are fetched once through the view model, keyed by the region
 * part of the current culture name, then cached in fields and opened in the phone's web browser.
 * HandleGoBack returns true while such a fetch is pending.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Resources;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.ViewModel;
using System.Windows.Threading;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Data;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    internal partial class WeCare : UserControl, INavigation
    {
        #region Declaration.
        /// <summary>
        /// The hosting page, which supplies the data context, application bar, progress bar and
        /// Close.
        /// </summary>
        private readonly ContainerPage _parent;
        /// <summary>
        /// Set from master.WeCareInfo. If the parent's DataContext is not a MasterViewModel it
        /// stays null, and the first member access in OnPageLoaded throws.
        /// </summary>
        private readonly WeCareViewModel _viewModel;

        /// <summary>
        /// Both URLs start empty and are filled only by a successful retrieval; while either is
        /// empty, a click triggers a fetch instead of opening the browser.
        /// </summary>
        private string _termsUrl = string.Empty;
        private string _ppUrl = string.Empty;
        /// <summary>
        /// True from the start of a URL fetch until its response handler runs.
        /// </summary>
        private bool _isOperationInProgress = false;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">Passing parent as container page</param>
        internal WeCare(ContainerPage Parent)
        {
            this.InitializeComponent();
            this._parent = Parent;

            // The as-cast yields null instead of throwing when the parent's DataContext is some
            // other type.
            MasterViewModel master = ((FrameworkElement)this._parent).DataContext as MasterViewModel;
            if (null != master)
            {
                // The same view model is both this control's binding source and the holder of the
                // link request flags.
                this.DataContext = this._viewModel = master.WeCareInfo;
            }
            NacLogger.Log("use_weca", null);
            // Runs after InitializeComponent because it scales named elements that the XAML
            // creates.
            this.AdjustFontSizeBasedOnResolution();
        }
        
        public bool HandleGoBack() {
            return _isOperationInProgress;
        }

        /// <summary>
        /// Reapplies the same tray and application bar colors that OnPageLoaded sets, and resets
        /// the link colors.
        /// </summary>
        public void HandleUiReloaded() {
            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(this._parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            Microsoft.Phone.Shell.SystemTray.SetForegroundColor(this._parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            this._parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
            this.RefreshHyperlinkColor();
        }        

        /// <summary>
        /// This function manages all the textual content of the UI.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">Instance of type RoutedEventArgs</param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {

            this._viewModel.ProgressBarMessage = StringLibrary.A187;
            string text = StringLibrary.A220;
            // The localized text holds the placeholders {0} and {1} for the two links;
            // it is split around them and each part goes into the run beside its hyperlink.

            string[] firstSplitArray = System.Text.RegularExpressions.Regex.Split(text, "\\{0}");
            // Example: for the template "Accept {0} and {1}." the text before {0}, "Accept ", is
            // trimmed to "Accept"; the text between the placeholders, " and ", becomes "and"; the
            // text after {1}, ".", becomes End.
            this.TosText.Text = firstSplitArray[0];
            this.TosText.Text = TosText.Text.Trim(' ');
            // Splitting only the remainder after {0} yields just the middle part; a template
            // lacking {0} or {1} gives a one-element array, and index 1 throws.
            string[] secondSplitArray = System.Text.RegularExpressions.Regex.Split(firstSplitArray[1], "\\{1}");
            this.And.Text = secondSplitArray[0];
            this.And.Text = And.Text.Trim(' ');
            // This split runs on the whole template, so End gets everything after {1}.
            string[] thirdSplitArray = System.Text.RegularExpressions.Regex.Split(text, "\\{1}");
            this.End.Text = thirdSplitArray[1];
            this.End.Text = End.Text.Trim(' ');

            
            // In the example End is ".": the period is appended to the privacy link text so it
            // follows the link directly, and TrimStart then removes every leading period and space
            // from End.
            if (this.End.Text.StartsWith(".")) {
                this.PPLink.Text = PPLink.Text.Insert(PPLink.Text.Length, ".");
                this.End.Text = this.End.Text.TrimStart('.', ' ');
            }
                        
            this._parent.ApplicationBar.IsVisible = false;

            Microsoft.Phone.Shell.SystemTray.SetBackgroundColor(this._parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            Microsoft.Phone.Shell.SystemTray.SetForegroundColor(this._parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            this._parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }
        #region Hyperlink
        /// <summary>
        /// This function opens the tos/pp page in web browser.
        /// If the URLs are not known yet, they are retrieved first.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTosOrPpLinkClick(object sender, RoutedEventArgs e)
        {
            Logger.Log(this, "Start : UseCase : DownloadTosPp");

            // Proceeds only when the culture name has a region part, such as en-US; otherwise both
            // links are painted white and nothing opens.
            if (System.Globalization.CultureInfo.CurrentCulture.Name.Contains("-"))
            {
                // On Hyperlink click, call web browser to open tos/pp URL
                if (null != sender)
                {
                    // Any hyperlink whose name differs from TosButton's is treated as the privacy
                    // link.
                    if (((Hyperlink)sender).Name == this.TosButton.Name)
                    {
                        this._viewModel.IsTosRequested = true;
                        this._viewModel.IsPPRequested = false;
                        // Paints the clicked link with the subtle brush; after a failed fetch,
                        // RefreshHyperlinkColor restores the theme color.
                        this.TosLink.Foreground = (SolidColorBrush)base.Resources["PhoneSubtleBrush"];
                        NacLogger.Log("use_tos", null);
                    }
                    else
                    {
                        this._viewModel.IsPPRequested = true;
                        this._viewModel.IsTosRequested = false;
                        this.PPLink.Foreground = (SolidColorBrush)base.Resources["PhoneSubtleBrush"];
                        NacLogger.Log("use_pp", null);
                    }
                }
                // A single retrieval returns both URLs, so if either is empty both are fetched;
                // once both are cached, clicks open the browser directly.
                if (String.IsNullOrEmpty(_termsUrl) || String.IsNullOrEmpty(_ppUrl))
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
                this.TosLink.Foreground = new SolidColorBrush(Colors.White);
                this.PPLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        private void GetTosAndPp()
        {
            if (System.Globalization.CultureInfo.CurrentCulture.Name.Contains("-"))
            {
                _isOperationInProgress = true;
                _parent.ShellProgressBar.IsIndeterminate = true;
                // Uses the last dash-separated part, so en-US passes US, and a three-part name
                // passes its final part.
                string[] cultureArray = System.Globalization.CultureInfo.CurrentCulture.Name.Split('-');
                // The handler is subscribed before the request starts, so it is already in place
                // even if the response arrives at once.
                _viewModel.TosUrlRetreivalCompleted += OnTosUrlRetreivalCompleted;
                _viewModel.RetrieveTermsAndPolicyUrl(cultureArray[cultureArray.Length - 1]);
            }
        }

        // Response handler for the retrieve tos and pp urls
        private void OnTosUrlRetreivalCompleted(Data.ErrorData error, Interface.NokiaUrls urls)
        {
            Logger.Log(this, "Finish : UseCase : DownloadTosPp");
            // Removing the handler as the response arrives means each later fetch adds exactly one
            // fresh subscription.
            _viewModel.TosUrlRetreivalCompleted -= OnTosUrlRetreivalCompleted;
            if (error != null)
            {
                // An IO error closes the whole host page; any other error stops the progress
                // animation and resets both link colors.
                if (error.IsIOError())
                {
                   _parent.Close(true);
                }
                else
                {
                    _parent.ShellProgressBar.IsIndeterminate = false;
                    RefreshHyperlinkColor();
                }
            }
            else
            {
                // Caching both URLs lets later clicks skip the retrieval.
                _termsUrl = urls.TermsOfServiceUrl;
                _ppUrl = urls.PrivacyPolicyUrl;
                OpenWebBrowser();
            }
            // Cleared on every outcome, including after the host page is closed.
            _isOperationInProgress = false;
        }

        private void OpenWebBrowser()
        {
            Microsoft.Phone.Tasks.WebBrowserTask webBrowserTask = new Microsoft.Phone.Tasks.WebBrowserTask();
            // IsTosRequested selects the URL; when both flags are false, the privacy policy URL
            // opens.
            if (this._viewModel.IsTosRequested)
            {
                webBrowserTask.Uri = new Uri(_termsUrl);
            }
            else
            {
                webBrowserTask.Uri = new Uri(_ppUrl);
            }

            try
            {
                webBrowserTask.Show();
            }
            catch (Exception e)
            {
                NoaUtility.SendSystemErrorNacEvent(e);
                // Runs the message box, the unknown-error sign-in response to the client and the
                // close on the UI thread; the modal message box means the close waits until the
                // user dismisses it.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    System.Windows.MessageBox.Show(StringLibrary.A111, StringLibrary.A116, MessageBoxButton.OK);

                    // Browser Open failed so assume that sign in failed and inform client app
                    this._viewModel.FireSignInResponse(new ErrorData("errorUnknown", null, null));
                    _parent.Close(true);
                });
            }
        }

        private void RefreshHyperlinkColor()
        {
            // PhoneLightThemeVisibility is Visible only under the light theme, so the links are
            // black on light backgrounds and white on dark ones.
            if ((Visibility)base.Resources["PhoneLightThemeVisibility"] == Visibility.Visible)
            {
                this.PPLink.Foreground = this.TosLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                this.PPLink.Foreground = this.TosLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        #endregion

        /// <summary>
        /// Adjust the font size of found textblocks based on resolution.
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            ResolutionHelper helper = new ResolutionHelper();
            // On Full HD screens each listed element shrinks to 80% of its XAML size, for example
            // 30 to 24. A second call would compound this to 19.2, so the constructor calls it
            // only once.
            if (helper.IsFullHD)
            {
                this.PageTitle.FontSize = this.PageTitle.FontSize * 0.8;
                this.WeCareContent1.FontSize = this.WeCareContent1.FontSize * 0.8;
                this.WeCareContent2.FontSize = this.WeCareContent2.FontSize * 0.8;
                this.RichText.FontSize = this.RichText.FontSize * 0.8;
            }
        }
    }
}
