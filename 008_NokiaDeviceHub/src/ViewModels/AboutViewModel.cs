using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;

namespace Nokia.DeviceHub.ViewModels
{
    /// <summary>
    /// The About page: app and service versions and the legal texts.
    /// </summary>
    public class AboutViewModel : BaseViewModel
    {
        private readonly PageUtils pageUtils;
        private readonly IDeviceHubService service;

        public AboutViewModel(PageUtils inPageUtils, IDeviceHubService inService)
        {
            pageUtils = inPageUtils;
            service = inService;
        }

        public string ApplicationTitle { get { return AppResources.NLNokiaDeviceHubAppNameText; } }

        public string PageTitle { get { return AppResources.NLNokiaDeviceHubAboutTitleText; } }

        public string AppVersion
        {
            get
            {
                var app = XElement.Load("WMAppManifest.xml").Descendants("App").SingleOrDefault();
                return AppResources.NLNokiaDeviceHubVersionText + " " + (app == null ? string.Empty : (string)app.Attribute("Version"));
            }
        }

        public string ServiceVersion
        {
            get { return AppResources.NLNokiaDeviceHubServiceText + " " + service.GetServiceVersion(); }
        }

        public string Copyright { get { return AppResources.NLNokiaDeviceHubCopyrightText; } }

        public string Trademarks { get { return AppResources.NLNokiaDeviceHubTrademarksText; } }

        public string OtherTrademarks { get { return AppResources.NLNokiaDeviceHubOtherTrademarksText; } }
    }
}
