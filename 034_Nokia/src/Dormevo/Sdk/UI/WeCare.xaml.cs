/*
 * Shows localized text with terms-of-service and privacy-policy links and, when one is tapped,
 * displays that document in an embedded browser. A tap marks the next navigation as allowed and
 * asks the NoaEngine singleton for the URLs for the current culture. It then downloads the chosen
 * page with WebClient and wraps the text in an HTML shell coloured for the theme. Every UI change
 * made from the engine or download callbacks goes through Dispatcher.BeginInvoke. The pageLoaded
 * flag is shared by the click handlers and the two browser events so that navigations started by
 * this code are not cancelled. HandleGoBack uses m_bOperationInProgress and the browser panel's
 * visibility to decide whether to consume the back key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Utilities;
using Microsoft.Phone.Info;
using System.Xml.Serialization;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Dormevo.Sdk.UI
{
    internal partial class WeCare : UserControl, INavigation
    {
        /// <summary>
        /// One-shot pass for the browser, set true just before this code navigates. While set,
        /// ppBrowser_Navigating does not cancel the navigation and on_browser_navigation skips its
        /// anchor scroll. on_browser_navigation resets it after every navigation.
        /// </summary>
        bool pageLoaded = false;
        ContainerPage m_parent;
        /// <summary>
        /// True from the URL request until its reply arrives, and while set HandleGoBack swallows
        /// the back key. The page download that follows does not clear it.
        /// </summary>
        bool m_bOperationInProgress;
        /// <summary>
        /// Set when the stored accept status reads "true". In that mode the button canvas is hidden
        /// on the links view and shown only together with the browser panel.
        /// </summary>
        bool bWeCareMode = false;
        /// <summary>
        /// Remembers which link started the pending request, because the engine callback delivers
        /// both URLs.
        /// </summary>
        bool bIsTosRequested = false;
        /// <summary>
        /// Reads the accept-status file from isolated storage, if present, to decide whether to
        /// start in WeCare mode.
        /// </summary>
        internal WeCare(ContainerPage _parent)
        {

            InitializeComponent();
            m_parent = _parent;
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(Defines.CHERRY_ACCEPT_STATUS_FILE))
                {
                    using (StreamReader reader = new StreamReader(store.OpenFile(Defines.CHERRY_ACCEPT_STATUS_FILE, FileMode.Open)))
                    {
                        // The whole file is compared after lowering its case, so "TRUE" counts but
                        // "true" followed by a newline does not.
                        if (reader.ReadToEnd().ToLower().Equals("true"))
                        {
                            buttonCanvas.Visibility = Visibility.Collapsed;
                            bWeCareMode = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the four text runs around the two links from one localized sentence, where {0}
        /// marks the terms link and {1} the policy link. For "Read the {0} and {1}." this gives
        /// "Read the ", " and " and ".". The sentence must contain {0} and, after it, {1}, or an
        /// index goes out of range.
        /// </summary>
        private void WeCare_Loaded(object sender, RoutedEventArgs e)
        {
            string fullText = StringLibrary.wp7_sso_txtlabel_readterms;
            string[] tosParts = Regex.Split(fullText, @"\{0}");
            TosText.Text = tosParts[0];
            TosLink.Text = StringLibrary.wp7_sso_txtlink_tos03;
            string[] afterTosParts = Regex.Split(tosParts[1], @"\{1}");
            And.Text = afterTosParts[0];
            string[] privacyPolicyParts = Regex.Split(fullText, @"\{1}");
            PPLink.Text = StringLibrary.wp7_sso_txtlink_tos04;
            End.Text = privacyPolicyParts[1];          
        }
        /// <summary>
        /// Starts the engine's URL lookup for the current culture; for example, "en-US" sends
        /// country "US" and language "en". A culture name without a hyphen makes the Split index
        /// throw. The progress bar stays indeterminate until the download or error handler clears
        /// it.
        /// </summary>
        void GetTosAndPP(bool bIsTos)
        {
            bIsTosRequested = bIsTos;
            m_parent.ShellProgressBar.IsIndeterminate = true;
            string country = System.Globalization.CultureInfo.CurrentCulture.Name.Split('-')[1];
            m_bOperationInProgress = true;
            Noa.Sdk.Core.NoaEngine.Instance.RetrieveTermsAndPolicyUrl(country, System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName, URLFormat.URLHtml);
            Noa.Sdk.Core.NoaEngine.Instance.TosUrlRetreivalCompleted += new Noa.Sdk.Core.NoaTosUrlResponseHandler(Instance_TosUrlRetreivalCompleted);
        }

        /// <summary>
        /// Unsubscribes at once so that repeated taps do not stack handlers. It then downloads
        /// whichever URL bIsTosRequested selects on the UI thread, or passes the error code on.
        /// </summary>
        void Instance_TosUrlRetreivalCompleted(Noa.Sdk.Data.ErrorData error, Noa.Sdk.Interface.NokiaUrls urls)
        {
            m_bOperationInProgress = false;
            Noa.Sdk.Core.NoaEngine.Instance.TosUrlRetreivalCompleted -= new Noa.Sdk.Core.NoaTosUrlResponseHandler(Instance_TosUrlRetreivalCompleted);
            
            if (error == null)
            {
                if (bIsTosRequested)
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        DoWebClient(urls.TermsOfServiceUrl);
                    });
                }
                else
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        DoWebClient(urls.PrivacyPolicyUrl);
                    });
                }
            }
            else
            {
                HandleErrorResponse(error.ClientErrorCode());
            }
        }

        /// <summary>
        /// Shows a network-unavailable message, or a generic connection message for any other code,
        /// after clearing the progress bar. The overlay stays visible while the blocking dialog is
        /// open. Both links then get their normal theme colour back, undoing the dimming applied on
        /// tap.
        /// </summary>
        void HandleErrorResponse(ErrorStatus errorStatus)
        {
            switch (errorStatus)
            {
                case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                    Dispatcher.BeginInvoke(() =>
                    {
                        m_parent.ShellProgressBar.IsIndeterminate = false;
                        overlayCanvas.Visibility = Visibility.Visible;
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        overlayCanvas.Visibility = Visibility.Collapsed;
                    });
                    break;
                default:
                    Dispatcher.BeginInvoke(() =>
                    {
                        m_parent.ShellProgressBar.IsIndeterminate = false;
                        overlayCanvas.Visibility = Visibility.Visible;
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                        overlayCanvas.Visibility = Visibility.Collapsed;
                    });
                    break;
            }

            Dispatcher.BeginInvoke(() =>
            {
                if ((Visibility)(Resources["PhoneLightThemeVisibility"]) == Visibility.Visible)
                {
                    TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.White);
                }
            });
        }

        /// <summary>
        /// Both links share this handler: a sender named "TosButton" asks for the terms, and any
        /// other sender asks for the privacy policy. The overlay stays shown until the download or
        /// error handling hides it, and the tapped link is dimmed in the meantime.
        /// </summary>
        void TosPrivacyLinkClicked(object sender, RoutedEventArgs e)
        {
            overlayCanvas.Visibility = Visibility.Visible;
            if (((Hyperlink)sender).Name == "TosButton")
            {
                pageLoaded = true;
                GetTosAndPP(true);
                TosLink.Foreground = (SolidColorBrush)(Resources["PhoneSubtleBrush"]);
            }
            else
            {
                pageLoaded = true;
                GetTosAndPP(false);
                PPLink.Foreground = (SolidColorBrush)(Resources["PhoneSubtleBrush"]);
            }
        }

        /// <summary>
        /// Fetches the page as a string; webClient_OpenReadCompleted handles the result.
        /// </summary>
        private void DoWebClient(string url)
        {
            WebClient client = new WebClient();
            client.DownloadStringAsync(new Uri(url));
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_OpenReadCompleted);
        }

        /// <summary>
        /// After a navigation this code did not start, a fragment such as "#section2" calls the
        /// injected naviagateToId script with "section2" to scroll that element into view. Script
        /// errors are written to the console and ignored.
        /// </summary>
        private void on_browser_navigation(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (!pageLoaded && e.Uri != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(e.Uri.Fragment) && e.Uri.Fragment.StartsWith("#"))
                    {
                        webBrowser.InvokeScript("naviagateToId", new string[] { e.Uri.Fragment.Remove(0, 1) });
                    }
                }
                catch(Exception ex)
                {
                    Console.Out.WriteLine(ex);
                }
            }
            pageLoaded = false;
        }

        /// <summary>
        /// Unless pageLoaded is set, cancels any navigation whose URI has an empty fragment.
        /// Ordinary links inside the shown page therefore go nowhere, while "#id" anchor jumps are
        /// allowed through.
        /// </summary>
        private void ppBrowser_Navigating(object sender, NavigatingEventArgs e)
        {
            if (!pageLoaded && e.Uri != null)
            {
                try
                {

                    if (String.IsNullOrEmpty(e.Uri.Fragment) && !e.Uri.Fragment.StartsWith("#"))
                    {
                        e.Cancel = true;
                    }
                }
                catch(Exception ex)
                {
                    Console.Out.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// On the UI thread, a failed or cancelled download only clears the progress bar and
        /// overlay, with no message. Otherwise the text is placed in a page whose colours follow
        /// the light or dark theme. That page also defines the naviagateToId function used for
        /// anchor scrolling.
        /// </summary>
        private void webClient_OpenReadCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            lock (this)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    m_parent.ShellProgressBar.IsIndeterminate = false;
                    if (e.Error != null || e.Cancelled)
                    {
                        overlayCanvas.Visibility = Visibility.Collapsed;
                        return;
                    }
                    browserPanel.Visibility = Visibility.Visible;
                    TitleGrid.Visibility = Visibility.Collapsed;
                    if (bWeCareMode)
                    {
                        buttonCanvas.Visibility = Visibility.Visible;
                    }
                    overlayCanvas.Visibility = Visibility.Collapsed;
                    Visibility theme = (Visibility)(Resources["PhoneLightThemeVisibility"]);
                    if (theme == Visibility.Visible)
                    {
                        webBrowser.NavigateToString("<html><meta name=\"viewport\" content=\"width=474, height=device-height, user-scalable=yes\"/>" +
                            "<head><script type=\"text/javascript\">function naviagateToId(id){document.getElementById(id).scrollIntoView(true);}</script></head><body style=\"background-color:white;color:black;font=Segoe WP;overflow-y:scroll;\">" + e.Result.Trim() + "</body></html>");
                    }
                    else
                    {
                        webBrowser.NavigateToString("<html><meta name=\"viewport\" content=\"width=474, height=device-height, user-scalable=yes\"/>" +
                            "<head><script type=\"text/javascript\">function naviagateToId(id){document.getElementById(id).scrollIntoView(true);}</script></head><body style=\"background-color:black;color:white;font=Segoe WP;overflow-y:scroll;\">" + e.Result.Trim() + "</body></html>");
                    }
                });
            }
        }

        /// <summary>
        /// Returns from the document view to the links view. pageLoaded lets the blank-page
        /// navigation through, the panels swap back, and the link colours are reset for the theme.
        /// </summary>
        void backButton_Click1(object sender, RoutedEventArgs e)
        {
            pageLoaded = true;
            webBrowser.NavigateToString("<html></html>");
            TitleGrid.Visibility = Visibility.Visible;
            browserPanel.Visibility = Visibility.Collapsed;
            if (bWeCareMode)
            {
                buttonCanvas.Visibility = Visibility.Collapsed;
            }
            Visibility theme = (Visibility)(Resources["PhoneLightThemeVisibility"]);
            if (theme == Visibility.Visible)
            {
                TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                TosLink.Foreground = PPLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Hands the back action to the container page.
        /// </summary>
        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            m_parent.GoBack();
        }

        #region INavigation Members

        /// <summary>
        /// Returns true when the back key is consumed: it is ignored during a URL request, and it
        /// closes the document while one is shown. A false result lets the container go back.
        /// </summary>
        public bool HandleGoBack()
        {
            if (m_bOperationInProgress)
                return true;

            if (browserPanel.Visibility == Visibility.Visible)
            {
                backButton_Click1(null, null);
                return true;
            }
            return false;
        }

        #endregion
    }
}
