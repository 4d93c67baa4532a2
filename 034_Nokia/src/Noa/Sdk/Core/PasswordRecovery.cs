/*
 * Asks the NoA server to send a password-recovery message to an email address or phone number.
 * ResetPassword builds a POST whose URL holds the Punycode-encoded contact and attaches a handler
 * that converts the response into either a null error or an ErrorData. That handler then raises
 * PasswordRecoveryCompleted. After starting the request, ResetPassword logs a NAC event that
 * records whether the contact looked like an email or a phone number.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Password recovery via NoA
    /// </summary>
    internal class PasswordRecovery
    {
        ///<summary>
        ///Password recovery callback event 
        ///</summary>
        private NoaGenericResponseHandler _passwordRecoveryCompleted;
        /// <summary>
        /// Handlers are kept in the private delegate, which the response handler invokes with the
        /// error, or null on success.
        /// </summary>
        internal event NoaGenericResponseHandler PasswordRecoveryCompleted
        {
            add { _passwordRecoveryCompleted += value; }
            remove { _passwordRecoveryCompleted -= value; }
        }

        /// <summary>
        /// Get the Rest resource url of password recovery
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        private string GetRestUri(string contact)
        {
            // The contact is Punycode-encoded before being placed in the path segment between
            // "simplifiedpasswordrecovery/" and "/send".
            contact = Punycode.ConvertPunycode(contact, PunyCodeConverter.Encode);
            return ClientConfig.ServerUrl + "simplifiedpasswordrecovery/" + contact + "/send";

        }

        /// <summary>
        /// Send new password to user
        /// </summary>
        /// <param name="contact">Can be email/mobile</param>
        /// <param name="svcTag">Partner's service id</param>
        internal void ResetPassword(string contact, string svcTag, string captchaId = null, string captchaText = null)
        {
            // A null contact throws before the try block, so it reaches the caller as an exception
            // instead of through the event. An empty string is not rejected.
            if (contact == null)
            {
                throw new ArgumentNullException("Password recovery require either email or mobile.");
            }

            try
            {
                // The captcha values are optional and go into the body as null when they are not
                // supplied. The service tag identifies the partner.
                var requestData = new RecoverPasswordRequest(captchaText, captchaId, svcTag);
                var requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(contact), requestData, null, null, null, null, true);

                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : RecoverPassword");
                    if (_passwordRecoveryCompleted != null)
                    {
                        ErrorData error = null;

                        try
                        {
                            // With no transport error, error stays null and subscribers receive
                            // null, which signals success.
                            if (eventArgs.Error != null)
                            {
                                // Exact runtime-type checks map known network and clock failures
                                // to fixed error codes.
                                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                                {
                                    error = new ErrorData("networkUnAvailable", String.Empty,
                                                          String.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                                {
                                    error = new ErrorData("networkTimeout", String.Empty, String.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                                {
                                    error = new ErrorData("Device Time out of sync", String.Empty, String.Empty);
                                }
                                else if (!string.IsNullOrEmpty(eventArgs.Response))
                                {
                                    error = new ErrorData();
                                    // If the body does not parse as an ErrorData, the null result
                                    // is replaced with errorUnknown.
                                    error = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", String.Empty, String.Empty);
                                }
                                else
                                {
                                    error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception while classifying the error is reported as
                            // errorUnknown and sent as a system-error NAC event.
                            error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                            NoaUtility.SendSystemErrorNacEvent(e);
                        }

                        _passwordRecoveryCompleted(error);
                    }
                };
                Logger.Log(this, "Start : NetworkCall : RecoverPassword");
                httpManager.Execute();

                // Any contact containing "@" is counted as email and anything else as phone; for
                // example, "a@b" gives "email".
                var isMail = contact.Contains("@");
                var data = new Dictionary<string, string>();
                data.Add("ser_pwdrec_option", isMail ? "email" : "phone");
                NacLogger.Log("ser_pwdrec", data);
            }
            catch (Exception ex)
            {

                Logger.Log(this, "Failed to create reset password request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);

                var error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                // A failure to build or start the request is reported to subscribers as
                // errorUnknown.
                _passwordRecoveryCompleted(error);

                NoaUtility.SendSystemErrorNacEvent(ex);
            }

        }
    }
}
