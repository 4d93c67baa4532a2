/*
 * Loads the list of identity provider partners and exposes it as an observable collection for
 * binding. RetreiveIdpProvisioningData starts a provisioning download. When the response arrives,
 * ExtractIdentityProviderInfo either routes the error through the base class's generic handler or
 * turns each provider into an IdentityProviderInfo with a name and icon chosen for the current UI
 * culture. Changes to Providers and the unknown-error event are marshalled onto the UI dispatcher
 * with BeginInvoke. UpdatedSelectedIdpPartner copies the chosen entry into the shared
 * MasterViewModelInfo, so Providers must be filled before it is called.
 */
using System.Windows.Media.Imaging;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    public class FederationUIViewModel : ViewModelBase
    {
        /// <summary>
        /// Number of provisioning requests still waiting for a response, used to discard responses
        /// that a newer request has superseded.
        /// </summary>
        private int _provisioningRetreivalRequestCount;
        private bool _learnMoreClicked;

        public FederationUIViewModel()
        {
            Providers = new System.Collections.ObjectModel.ObservableCollection<IdentityProviderInfo>();

        }

        public bool IsLearnMoreClicked
        {
            get { return _learnMoreClicked; }
            set { _learnMoreClicked = value; }
        }


        internal void UpdatedSelectedIdpPartner(int selectedIdpIndex)
        {
            // An index at or past the end leaves the current selection unchanged; for example,
            // index 3 with three providers does nothing.
            if (selectedIdpIndex < Providers.Count)
            {
                MasterViewModelInfo.SelectedIdentityProvider = Providers[selectedIdpIndex];
            }
        }


        internal event NoaGenericResponseHandler UnknownErrorInProvisioningData;

        /// <summary>
        /// Retreive all IDP partners
        /// </summary>
        internal void RetreiveIdpProvisioningData()
        {
            // Counted before the download starts so the completion handler can tell whether a
            // newer request is still pending.
            _provisioningRetreivalRequestCount++;
            if (Providers != null)
            {
                // Empties the list at once so stale partners are not shown while the download
                // runs.
                Providers.Clear();
            }

            ProvisioningDataHandler provisioningDataRequest = new ProvisioningDataHandler();
            provisioningDataRequest.ProvisioningDataDownloaded +=
                (error,
                 providers) =>
            {
                // Only a response that arrives while it is the sole outstanding request is used.
                // Example: two quick calls raise the count to 2; the first response sees 2, is
                // ignored and drops the count to 1; the second sees 1 and is extracted.
                if (_provisioningRetreivalRequestCount == 1)
                {
                    ExtractIdentityProviderInfo(error, providers);
                }
                _provisioningRetreivalRequestCount--;
            };

            provisioningDataRequest.ReadProvisioningData();
        }


        private void ExtractIdentityProviderInfo(ErrorData error, List<Nokia.Noa.Sdk.Data.Provider> value)
        {
            // Queued on the dispatcher ahead of the additions below, so the list is emptied again
            // before this response's providers are added.
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                                         {
                                                                             if (Providers != null)
                                                                             {
                                                                                 Providers.Clear();
                                                                             }
                                                                         }
                );


            if (error != null)
            {

                // The base class handler gets the first chance, with DisplayErrorInProvisioning;
                // only when it reports the code as unhandled is UnknownErrorInProvisioningData
                // raised, on the UI thread.
                if (!HandleGenericError(error.ClientErrorCode(), this.DisplayErrorInProvisioning))
                {
                    if (UnknownErrorInProvisioningData != null)
                    {
                        System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                                                     {
                                                                                         UnknownErrorInProvisioningData(
                                                                                             error);
                                                                                     });
                    }
                }

            }
            else
                if (value != null)
                {
                    foreach (var provider in value)
                    {
                        IdentityProviderInfo idpInfo = new IdentityProviderInfo();
                        idpInfo.Id = provider.ProviderId;
                        if (provider.Extensions != null)
                        {
                            idpInfo.StartUrl = provider.Extensions.StartUrl;
                            idpInfo.EndUrl = provider.Extensions.EndUrl;
                        }



                        Nokia.Noa.Sdk.Data.BrandingInfo currentBrandingInfo = null;
                        // Branding is chosen by an exact match of LanguageId against the current
                        // culture name, such as "en-US". The default branding is used if it
                        // matches; otherwise the last localized entry that matches is used.
                        if (provider.DefaultBrandingInfo.LanguageId == System.Globalization.CultureInfo.CurrentCulture.Name)
                        {
                            currentBrandingInfo = provider.DefaultBrandingInfo;
                        }
                        else
                        {
                            if (provider.LocalizedBrandingInfoList != null && provider.LocalizedBrandingInfoList.BrandingInfos != null)
                            {
                                foreach (var info in provider.LocalizedBrandingInfoList.BrandingInfos.Where(info => info.LanguageId == System.Globalization.CultureInfo.CurrentCulture.Name))
                                {
                                    currentBrandingInfo = info;
                                }
                            }
                            else
                            {
                                // With no localized list, the default branding is used even though
                                // its language differs.
                                currentBrandingInfo = provider.DefaultBrandingInfo;
                            }
                        }

                        // Covers a localized list that has no entry for the current culture.
                        if (currentBrandingInfo == null)
                        {
                            currentBrandingInfo = provider.DefaultBrandingInfo;
                        }

                        System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                            {
                                                                BitmapImage myBitmapImage = new BitmapImage();
                                                                myBitmapImage.CreateOptions = BitmapCreateOptions.BackgroundCreation;
                                                                // The icon arrives as Base64 text; it is decoded
                                                                // into a stream and loaded as a bitmap on the UI
                                                                // thread, with BackgroundCreation so image creation
                                                                // is moved off the UI thread.
                                                                var serverImgStream =
                                                                    new MemoryStream(
                                                                        Convert.FromBase64String(currentBrandingInfo.Icon.Icondata));
                                                                myBitmapImage.SetSource(serverImgStream);

                                                                // Name and icon are set here, so each entry is
                                                                // complete when it enters Providers.
                                                                idpInfo.Icon = myBitmapImage;
                                                                idpInfo.Name = currentBrandingInfo.BrandingName;
                                                                Providers.Add(idpInfo);
                                                            });
                    }
                }
        }
    }
}
