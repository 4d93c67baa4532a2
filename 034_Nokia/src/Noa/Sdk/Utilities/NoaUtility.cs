using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Helpers shared by both builds of the SDK: error code mapping, terms status, hashing and the
    /// usage log entry for unexpected exceptions.
    /// </summary>
    internal static class NoaUtility
    {
        /// <summary>Logs an unexpected exception (usage log "int_syserr" and the trace log).</summary>
        internal static void SendSystemErrorNacEvent(this Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            var details = new Dictionary<string, string>
            {
                { "int_syserr_type", exception.GetType().Name },
                { "int_syserr_msg", exception.Message }
            };
            NacLogger.Log("int_syserr", details);
            Logger.Log(typeof(NoaUtility), exception.ToString());
        }

        /// <summary>
        /// TermsNotAccepted unless the user has accepted the terms of service, the service's own
        /// terms and the privacy policy; Ok otherwise.
        /// </summary>
        internal static NoaErrorPrivate CheckTermsStatus(TermsInformation termsInfo)
        {
            if (termsInfo == null || !(termsInfo.HasAcceptedTos && termsInfo.HasAcceptedServiceSpecificTos && termsInfo.HasAcceptedPrivacyPolicy))
            {
                return NoaErrorPrivate.TermsNotAccepted;
            }
            return NoaErrorPrivate.Ok;
        }

        /// <summary>True for the errors that come from the connection rather than from the service's answer.</summary>
        internal static bool IsErrorInNetwork(NoaErrorPrivate error)
        {
            return error == NoaErrorPrivate.NetworkUnavailable || error == NoaErrorPrivate.RequestTimeOut
                   || error == NoaErrorPrivate.DeviceTimeOutOfSync;
        }

        /// <summary>The public error code for an internal one.</summary>
        internal static NoaError MapInternalErrorToNoaError(NoaErrorPrivate error)
        {
            switch (error)
            {
                case NoaErrorPrivate.Ok:
                    return NoaError.Ok;
                case NoaErrorPrivate.NotSignedIn:
                case NoaErrorPrivate.NotAuthorised:
                case NoaErrorPrivate.InvalidCredentials:
                case NoaErrorPrivate.InvalidMessageFormat:
                case NoaErrorPrivate.AccountLocked:
                case NoaErrorPrivate.ConfirmUserAccountMismatch:
                case NoaErrorPrivate.LoginNeedsApproval:
                    return NoaError.NotSignedIn;
                case NoaErrorPrivate.NetworkUnavailable:
                case NoaErrorPrivate.RequestTimeOut:
                    return NoaError.NetworkUnavailable;
                case NoaErrorPrivate.SignInCancelled:
                case NoaErrorPrivate.TermsUpdateCancelled:
                    return NoaError.SignInCancelled;
                case NoaErrorPrivate.DeviceTimeOutOfSync:
                    return NoaError.DeviceTimeOutOfSync;
                case NoaErrorPrivate.TermsNotAccepted:
                    return NoaError.TermAcceptancePending;
                case NoaErrorPrivate.InvalidClientConfiguration:
                    return NoaError.InvalidClientDetails;
                case NoaErrorPrivate.DiskAccessDenied:
                    return NoaError.DiskAccessDenied;
                case NoaErrorPrivate.InsufficientDiskSpace:
                    return NoaError.InsufficientDiskSpace;
                case NoaErrorPrivate.GenericIOError:
                    return NoaError.GenericDiskIOError;
                case NoaErrorPrivate.AgeVerificationNeeded:
                    return NoaError.MinorRegistrationNotAllowed;
                case NoaErrorPrivate.E_CONFIRM_PURCHASE_SIGN_IN_FAILED:
                    return NoaError.E_CONFIRM_PURCHASE_SIGN_IN_FAILED;
                case NoaErrorPrivate.E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED:
                    return NoaError.E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED;
                default:
                    return NoaError.UnknownError;
            }
        }

        /// <summary>The message the Windows build's screens show for an error (from the SDK's string table).</summary>
        internal static string MapErrorToString(this NoaErrorPrivate error)
        {
            switch (error)
            {
                case NoaErrorPrivate.NetworkUnavailable:
                    return StringResourceLoader.GetStringResource("w8_error_general_connectionerror");
                case NoaErrorPrivate.RequestTimeOut:
                    return StringResourceLoader.GetStringResource("w8_error_general_networkerror");
                case NoaErrorPrivate.DeviceTimeOutOfSync:
                    return StringResourceLoader.GetStringResource("w8_error_general_incorrectdate");
                case NoaErrorPrivate.NotAuthorised:
                case NoaErrorPrivate.InvalidCredentials:
                case NoaErrorPrivate.InvalidMessageFormat:
                    return StringResourceLoader.GetStringResource("w8_error_signin_credentials");
                case NoaErrorPrivate.AccountLocked:
                    return StringResourceLoader.GetStringResource("w8_error_signin_accountlocked");
                case NoaErrorPrivate.CaptchaError:
                    return StringResourceLoader.GetStringResource("w8_error_captcha_incorrect");
                default:
                    return StringResourceLoader.GetStringResource("w8_error_general_unknown");
            }
        }

        /// <summary>Base64 of the hash of the text's UTF-8 bytes ("SHA1", or "HMAC_SHA1" keyed with the UTF-8 key).</summary>
        internal static string GenerateHash(string data, string algorithm, string key = null)
        {
            return GenerateHash(Encoding.UTF8.GetBytes(data ?? string.Empty), algorithm, key);
        }

        /// <summary>Base64 of the hash of the buffer's bytes (Windows build).</summary>
        internal static string GenerateHash(Windows.Storage.Streams.IBuffer data, string algorithm, string key = null)
        {
            return GenerateHash(System.Runtime.InteropServices.WindowsRuntime.WindowsRuntimeBufferExtensions.ToArray(data), algorithm, key);
        }

        /// <summary>Base64 of the hash of the bytes ("SHA1", "SHA256", or "HMAC_SHA1" keyed with the UTF-8 key).</summary>
        internal static string GenerateHash(byte[] data, string algorithm, string key = null)
        {
            byte[] hash;
            switch ((algorithm ?? "SHA1").ToUpperInvariant())
            {
                case "HMAC_SHA1":
                    using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key ?? string.Empty)))
                    {
                        hash = hmac.ComputeHash(data);
                    }
                    break;
                case "SHA256":
                    using (var sha256 = SHA256.Create())
                    {
                        hash = sha256.ComputeHash(data);
                    }
                    break;
                case "SHA1":
                    using (var sha1 = SHA1.Create())
                    {
                        hash = sha1.ComputeHash(data);
                    }
                    break;
                default:
                    throw new ArgumentException("Unknown hash algorithm: " + algorithm, "algorithm");
            }
            return Convert.ToBase64String(hash);
        }
    }
}
