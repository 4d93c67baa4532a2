/*
 * Backs the open-source notices screen. Its one command opens the Apache License 2.0 page in the
 * device web browser, after passing that address and the client platform through
 * LinksHelper.FormatSettingsLink.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Models;

namespace GarvaTo.ViewModels.Settings
{
    public class OpenSourceViewModel : BaseViewModel
    {
        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly IClientDetails _clientDetails;
        
        public OpenSourceViewModel(IMvxWebBrowserTask webBrowser, IClientDetails clientDetails)
        {
            _webBrowser = webBrowser;
            _clientDetails = clientDetails;
        }

        public override NavigationPage NavigationPageName { get { return NavigationPage.SocialSignInView; } }

        public ICommand ApacheLicenseNavigateCommand
        {
            // Each read builds a new MvxCommand. The platform is read from the injected client
            // details when the command runs.
            get { return new MvxCommand(() => { _webBrowser.ShowWebPage(LinksHelper.FormatSettingsLink("http://www.apache.org/licenses/LICENSE-2.0", _clientDetails.Platform)); }); }
        }
    }
}
