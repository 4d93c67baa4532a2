using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Windows.UI.Xaml.Media.Imaging;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    /// <summary>
    /// What the Windows (WinRT) sign-in UI shares between its pages: the running sign-in's task,
    /// the identity providers from the provisioning data and the marketing consent variant.
    /// </summary>
    public partial class MasterViewModel
    {
        private static MasterViewModel _instance;

        /// <summary>The master view model of the Windows sign-in UI (made on first use).</summary>
        internal static MasterViewModel GetInstance()
        {
            return _instance ?? (_instance = new MasterViewModel());
        }

        /// <summary>The sign-in in progress; its result ends SignIn(bool, bool).</summary>
        internal TaskCompletionSource<NoaErrorPrivate> SignInTask { get; set; }

        /// <summary>The marketing consent variant asked from the service; Unknown until asked.</summary>
        internal ConsentType MarketingConsentType { get; set; } = ConsentType.Unknown;

        /// <summary>How the last provisioning data download ended.</summary>
        internal NoaErrorPrivate ProvisioningDataDownloadStatus { get; set; }

        /// <summary>The identity providers to offer, from the provisioning data (null before it was read).</summary>
        internal ProvisioningDataUi[] ProvisioningDataUis { get; private set; }

        /// <summary>Turns the downloaded provisioning data into the providers the pages show.</summary>
        internal void ParseProvisioningContent(ProvisioningDataHandler provisioningDataHandler)
        {
            var content = provisioningDataHandler.ProvisioningContent;
            var providers = new List<ProvisioningDataUi>();
            if (content != null && content.ProviderList != null)
            {
                foreach (var provider in content.ProviderList)
                {
                    var branding = provider.DefaultBrandingInfo;
                    var ui = new ProvisioningDataUi
                    {
                        Id = provider.ProviderId,
                        Name = branding != null ? branding.BrandingName : provider.ProviderId
                    };
                    if (provider.Extensions != null)
                    {
                        ui.startURL = provider.Extensions.StartUrl;
                        ui.endURL = provider.Extensions.EndUrl;
                    }
                    if (branding != null && branding.Icon != null && !string.IsNullOrEmpty(branding.Icon.Icondata))
                    {
                        try
                        {
                            var icon = new BitmapImage();
                            icon.SetSource(new MemoryStream(Convert.FromBase64String(branding.Icon.Icondata)));
                            ui.Icon = icon;
                        }
                        catch (FormatException ex)
                        {
                            NoaUtility.SendSystemErrorNacEvent(ex);
                        }
                    }
                    providers.Add(ui);
                }
            }
            ProvisioningDataUis = providers.ToArray();
        }
    }
}
