/*
 * Fetches the provisioning data only to count identity provider partners.
 * RetreiveIdpProvisioningData hooks the engine's download-start event to set a connecting message.
 * On completion it unhooks that event, stores the provider count in the shared MasterViewModelInfo
 * and raises IdpRetrievalComplete with the error, which is null on success.
 */
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;

namespace Nokia.Noa.Sdk.ViewModel
{
    public class IDPGatheringViewModel : ViewModelBase
    {

        public string ConnectingMessage
        {
            get { return MasterViewModelInfo.ConnectingMessage; }
            set { MasterViewModelInfo.ConnectingMessage = value; }
        }

        public double IdpPartnersListCount
        {
            get { return MasterViewModelInfo.IdpPartnersListCount; }
            set { MasterViewModelInfo.IdpPartnersListCount = value; }
        }

        public IDPGatheringViewModel()
        {
            // Writes zero into the shared state, so the count stays at zero if the download fails.
            IdpPartnersListCount = 0;
        }

        internal event NoaGenericResponseHandler IdpRetrievalComplete;

        internal void RetreiveIdpProvisioningData()
        {
            ProvisioningDataHandler provisioningDataRequest = new ProvisioningDataHandler();
            NoaEngine.Instance.IdpListDataDownloadStart += new NoaGenericResponseHandler(OnIdpListDataDownloadStart);

            provisioningDataRequest.ProvisioningDataDownloaded +=
                (error,
                 providers) =>
                {
                    // Removing a new delegate works because delegates compare equal by target and
                    // method; the start handler is only wanted while this download runs.
                    NoaEngine.Instance.IdpListDataDownloadStart -= new NoaGenericResponseHandler(OnIdpListDataDownloadStart);
                    if (error == null)
                    {
                        if (providers != null)
                        {
                            IdpPartnersListCount = providers.Count;
                        }
                        
                    }
                    if (IdpRetrievalComplete != null)
                    {
                        IdpRetrievalComplete(error);
                    }
                };

            provisioningDataRequest.ReadProvisioningData();
        }

        internal void OnIdpListDataDownloadStart(ErrorData data)
        {
            ConnectingMessage = StringLibrary.A186;
        }
    }
}
