/*
 * View model for the About settings page. It offers two commands that open the privacy policy and
 * service terms pages in the injected web browser task, and a command that navigates to the
 * open-source view model. It also exposes a shortened, uppercased device identifier for display.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.ViewModels.Settings
{
    public class AboutViewModel : BaseViewModel
    {
        private readonly IMvxWebBrowserTask _webBrowser;

        public AboutViewModel(IMvxWebBrowserTask webBrowser)
        {
            _webBrowser = webBrowser;
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.About; }
        }

        public ICommand PrivacyPolicyNavigateCommand
        {
            get
            {
                // Each read of the property builds a new command. The link template, with its
                // three placeholders, goes to LinksHelper.FormatSettingsLink together with the
                // client platform before the page is opened.
                return new MvxCommand(
                    () => 
                        _webBrowser.ShowWebPage(LinksHelper.FormatSettingsLink("http://www.streamingservice.example/privacy?language={0}&country={1}&device={2}", ClientDetails.Platform)));
            }
        }

        public ICommand ServiceTermsNavigateCommand
        {
            get
            {
                return new MvxCommand(
                    () =>
                        _webBrowser.ShowWebPage(LinksHelper.FormatSettingsLink("http://www.streamingservice.example/service-terms?language={0}&country={1}&device={2}", ClientDetails.Platform)));
            }
        }

        public ICommand OpenSourceNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<OpenSourceViewModel>()); }
        }

        public string DeviceIdentifierForDisplay
        {
            // Keeps only the text before the first hyphen and uppercases it, so "ab12-cd34" shows
            // as "AB12". An identifier without a hyphen is uppercased whole, and one starting with
            // a hyphen gives an empty string.
            get
            {
                // Strip everything after the '-', because it's not interesting
                return DeviceDetails.DeviceIdentifier.Contains("-") 
                    ? DeviceDetails.DeviceIdentifier.Substring(0, DeviceDetails.DeviceIdentifier.IndexOf("-", System.StringComparison.OrdinalIgnoreCase)).ToUpperInvariant()
                    : DeviceDetails.DeviceIdentifier.ToUpperInvariant();
            }
        }
    }
}
