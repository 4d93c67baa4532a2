using System;
using System.Globalization;
using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.HttpTransfer;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Provisioning data for the Windows (WinRT) build: the identity providers the sign-in UI offers,
    /// downloaded from the service's provisioning address for the user's language.
    /// </summary>
    internal partial class ProvisioningDataHandler
    {
        /// <summary>The provisioning data read by TryProvisioningDataRead (null until then or on failure).</summary>
        internal ProvisioningData ProvisioningContent { get; private set; }

        /// <summary>
        /// Downloads the provisioning data. Completes with Ok, NetworkUnavailable or RequestTimeOut,
        /// InvalidClientConfiguration when the service refused the client, ErrorInResponse when it
        /// answered with an error, or UnknownError for an answer that could not be read.
        /// allowUiLauch tells whether a sign-in screen may follow (the data is read either way).
        /// </summary>
        internal async Task<NoaErrorPrivate> TryProvisioningDataRead(bool allowUiLauch)
        {
            try
            {
                string culture = CultureInfo.CurrentCulture.Name;
                string restUri = ClientConfiguration.ServerUrl + "federation/prov/provisioning?mcc=&dataVersion=0.0&features=1"
                                 + (string.IsNullOrEmpty(culture) ? string.Empty : "&languages=" + culture) + "&bundle=windows";
                var request = new OAuth10Request("GET", restUri);
                request.CreateRequest<BaseSerializer>(null);
                Logger.Log(this, "Start : ProvisioningDataDownload (ui allowed: " + allowUiLauch + ")");
                var result = await new NetworkManager().InitiateRequest(request).ConfigureAwait(false);
                Logger.Log(this, "Finish : ProvisioningDataDownload " + result.Error);
                if (result.Error != NoaErrorPrivate.NoError)
                {
                    return result.Error;
                }
                ProvisioningContent = ResponseParser.ParseXS<ProvisioningData>(result.Response);
                return ProvisioningContent == null ? NoaErrorPrivate.UnknownError : NoaErrorPrivate.Ok;
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
                return NoaErrorPrivate.UnknownError;
            }
        }
    }
}
