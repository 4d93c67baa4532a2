using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.HttpTransfer;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Windows (WinRT) build: tells the service which device the signed-in account uses (PUT
    /// accounts/{id}/devices, signed with the account's OAuth 1.0 token). Needs a signed-in
    /// account with an OAuth 1.0 token; the outcome is only logged.
    /// </summary>
    internal class UpdateDevicesHandler
    {
        internal async void UpdateDeviceInfo()
        {
            var account = ClientSession.Account;
            if (account == null || !ClientSession.HasValidOAuth10Params())
            {
                return;
            }
            try
            {
                var request = new OAuth10Request("PUT", ClientConfiguration.ServerUrl + Constants.RestUrl + "accounts/" + account.UserInfo.AccountId + "/devices", account.TokenInfo);
                request.CreateRequest<DeviceInfoUpdateData>(new DeviceInfoUpdateData());
                var result = await new NetworkManager().InitiateRequest(request).ConfigureAwait(false);
                Logger.Log(this, "Device information update: " + result.Error);
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }
    }
}
