using System;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Tells the service which phone and SIM the signed-in account uses (PUT
    /// accounts/{id}/devices), signed with the account's token; the result comes through
    /// DeviceInfoUpdated.
    /// </summary>
    internal class DeviceInfoUpdate
    {
        internal event NoaGenericResponseHandler DeviceInfoUpdated;

        /// <summary>True when the phone's current SIM differs from the one the cached SIM hash was made of.</summary>
        internal bool UpdateDeviceInfoForSimData(string simDataHashCache)
        {
            string current = NoaEngine.Instance.SimData != null ? NoaEngine.Instance.SimData.GetSIMDataHash() : string.Empty;
            return !string.Equals(current, simDataHashCache ?? string.Empty, StringComparison.Ordinal);
        }

        internal void UpdateDeviceDetails()
        {
            var account = PersistentDataHandler.Instance.Session.Account;
            if (account == null)
            {
                Raise(new ErrorData("errorNotSignedIn", string.Empty, string.Empty));
                return;
            }

            try
            {
                var requestBuilder = new RequestBuilder<DataClass>("PUT", ClientConfig.ServerUrl + "accounts/" + account.AccountId + "/devices",
                    new DeviceInfoUpdateData(), account.Oauth10Token, account.TokenSecret);
                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : DeviceInfoUpdate");
                    ErrorData error = null;
                    try
                    {
                        if (eventArgs.Error != null)
                        {
                            error = Captcha.ErrorFromResponse(eventArgs);
                        }
                    }
                    catch (Exception e)
                    {
                        error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                        NoaUtility.SendSystemErrorNacEvent(e);
                    }
                    Raise(error);
                };
                Logger.Log(this, "Start : NetworkCall : DeviceInfoUpdate");
                httpManager.Execute();
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
                Raise(new ErrorData("errorUnknown", string.Empty, string.Empty));
            }
        }

        private void Raise(ErrorData error)
        {
            var handler = DeviceInfoUpdated;
            if (handler != null)
            {
                handler(error);
            }
        }
    }
}
