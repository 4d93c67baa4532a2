using System;
using System.Globalization;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Utilities.Storage;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// The engine members the first-time-use sign-in screens (Nokia.Dormevo.Sdk.UI, Nokia.Noa.Sdk.UI)
    /// and the phone activation requests use.
    /// </summary>
    internal partial class NoaEngine
    {
        /// <summary>The service name of the phone's first-time setup application.</summary>
        private const string ServiceNameOfCherryApp = "CherryApp";

        /// <summary>The local store entry that keeps the phone's activation date and state.</summary>
        private const string PhoneActivationStoreName = "noa_phone_activation";

        private NoaGenericResponseHandler _confirmPasswordCompleted;

        /// <summary>
        /// The consent variant (a ConsentType value) the account creation screens show: from the
        /// consent query, NoSelection until one was asked for.
        /// </summary>
        internal int m_consent_type = (int)ConsentType.NoSelection;

        /// <summary>Raised with the result of ConfirmPassword (null error: the password was right).</summary>
        internal event NoaGenericResponseHandler ConfirmPasswordCompleted
        {
            add { _confirmPasswordCompleted += value; }
            remove { _confirmPasswordCompleted -= value; }
        }

        /// <summary>The session of the signed-in account (kept by PersistentDataHandler).</summary>
        internal PersistentDataHandler.ClientSession Session
        {
            get { return PersistentDataHandler.Instance.Session; }
        }

        /// <summary>True when the SDK runs inside the phone's first-time setup application.</summary>
        internal bool IsRunningInCherryApp()
        {
            return !string.IsNullOrEmpty(ClientConfig.SerivceName) && ClientConfig.SerivceName.Contains(ServiceNameOfCherryApp);
        }

        /// <summary>The user left the sign-in UI: the client gets "sign-in cancelled".</summary>
        internal void CancelSignIn()
        {
            FireSignInResponse(new ErrorData("errorSignInCancelled", string.Empty, string.Empty));
        }

        /// <summary>Forgets the user name detected on the phone.</summary>
        internal void ClearPreAccountData()
        {
            PreAccountData = null;
        }

        /// <summary>Checks the signed-in user's password; the result comes through ConfirmPasswordCompleted.</summary>
        internal void ConfirmPassword(string password)
        {
            NoaGenericResponseHandler forward = null;
            forward = error =>
            {
                PasswordValidationCompleted -= forward;
                var handler = _confirmPasswordCompleted;
                if (handler != null)
                {
                    handler(error);
                }
            };
            PasswordValidationCompleted += forward;
            ValidatePassword(password, ConfirmPasswordState.ConfirmPassword);
        }

        /// <summary>True once the service has confirmed the phone's activation.</summary>
        internal bool IsPhoneActivated()
        {
            string[] state = ReadPhoneActivation();
            return state.Length > 1 && state[1] == "activated";
        }

        /// <summary>
        /// When the phone was first used with the SDK, in seconds since 1970-01-01 UTC; recorded on the
        /// first call.
        /// </summary>
        internal long ActivationDateInSeconds()
        {
            string[] state = ReadPhoneActivation();
            long seconds;
            if (state.Length > 0 && long.TryParse(state[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
            {
                return seconds;
            }
            seconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            WritePhoneActivation(seconds, false);
            return seconds;
        }

        /// <summary>
        /// Asks the service to activate this phone (POST deviceactivation), unless it already is;
        /// a successful answer is remembered. firstTimeUse marks a request made during the phone's
        /// first-time setup.
        /// </summary>
        internal void TriggerPhoneActivationRequest(bool firstTimeUse)
        {
            if (IsPhoneActivated() || DeviceData == null || SimData == null)
            {
                return;
            }
            long activationDate = ActivationDateInSeconds();
            try
            {
                var builder = new DeviceActivationRequestBuilder();
                var httpManager = new HttpManager(builder, builder.GenerateRequestXml());
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : DeviceActivation (first time use: " + firstTimeUse + ")");
                    if (eventArgs.Error == null)
                    {
                        WritePhoneActivation(activationDate, true);
                    }
                };
                httpManager.Execute();
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }

        private static string[] ReadPhoneActivation()
        {
            using (IStorage store = StorageFactory.LocalStore())
            {
                string text = store.Read(PhoneActivationStoreName, false);
                return string.IsNullOrEmpty(text) ? new string[0] : text.Split('|');
            }
        }

        private static void WritePhoneActivation(long activationDate, bool activated)
        {
            using (IStorage store = StorageFactory.LocalStore())
            {
                store.Write(PhoneActivationStoreName, activationDate.ToString(CultureInfo.InvariantCulture) + "|" + (activated ? "activated" : "pending"), false);
            }
        }
    }
}
