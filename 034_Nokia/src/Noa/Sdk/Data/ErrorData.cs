/*
 * Holds an error returned by the external account service and turns it into the SDK's status
 * enums. The data-contract attributes lay it out as an error element containing errorCode,
 * errorText and an extensions element that holds detailedErrorCode. ClientErrorCode and
 * MapInternalErrorCode both treat an empty ErrorCode as success, and both prefer the detailed code
 * when it is non-empty. InitializeWith stores local disk failures as ErrorCode phrases, which
 * MapErrorCode, MapInternalErrorCode and IsIOError then recognise, so those phrases must stay
 * identical in every place.
 */
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    ///  External API JSON/XML response will be in the following format:
    /// <Error>
    ///    <errorcode>ErrorCode</errorcode>
    ///    <detailederrorcode>DetailedErrorCode</detailederrorcode>
    ///    <errortext>ErrorText</errortext>
    /// </Error>
    /// Eg.
    ///<Error>
    ///    <errorCode>resourceNotFound</errorCode>
    ///    <errorText>Resource not existed</errorText>
    ///   <extensions>
    ///      <detailedErrorCode>capabilityMissing</detailedErrorCode>
    ///   <extensions>
    ///</Error>
    /// </summary>
    [DataContract(Name = "error", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ErrorData
    {
        /// <summary>
        /// Constructor to assign the values of the properties of the class.
        /// </summary>
        /// <param name="code">Error code</param>
        /// <param name="text">Error text</param>
        /// <param name="detailedCode">Detailed error code</param>
        internal ErrorData(string code, string text, string detailedCode)
        {
            // The detailed code is assigned through the DetailedErrorCode setter, which always
            // creates an Extensions object, even when detailedCode is null.
            ErrorCode = code;
            ErrorText = text;
            DetailedErrorCode = detailedCode;
        }

        /// <summary>
        /// Leaves every property null, so DetailedErrorCode reads as an empty string and
        /// ClientErrorCode returns E_OK until ErrorCode is set.
        /// </summary>
        internal ErrorData()
        {
        }

        /// <summary>
        /// This property represents the value of error code from the External Service.
        /// </summary>
        [DataMember(Name = "errorCode", Order = 1)]
        internal string ErrorCode { get; set; }


        /// <summary>
        /// This property represents the error text in the External Service response.
        /// </summary>
        [DataMember(Name = "errorText", Order = 2)]
        internal string ErrorText { get; set; }
        [DataContract(Name = "extensions" ,Namespace = "http://account.example/schemas/rest/v1_0")]
        internal class Extensions
        {
            /// <summary>
            /// With no Name given, the element takes the property name detailedErrorCode, so
            /// renaming this property changes the element the serializer expects.
            /// </summary>
            [DataMember(Order = 1)]
            internal string detailedErrorCode { get; set; }
        }
        /// <summary>
        /// This property represents the detailed error code in the External Service response.
        /// </summary>
        
        [DataMember(Name = "extensions", Order = 3)]
        internal Extensions Extension { get; set; }
          /// <summary>
          /// Flat view over Extension.detailedErrorCode; it has no DataMember itself, so the code
          /// travels only inside the nested extensions element.
          /// </summary>
          internal string DetailedErrorCode
        {
            get
            {
                // Returns an empty string when no extensions element exists, but null when one
                // exists without a code; callers test with IsNullOrEmpty, so both count as absent.
                return Extension == null ? string.Empty : Extension.detailedErrorCode;

            }

            set
            {
                // Creates the holder lazily so the assignment never dereferences a null Extension;
                // after any set, Extension is non-null even if value was null.
                Extension = Extension ?? new Extensions();
                Extension.detailedErrorCode = value;
            }
        }
        /// <summary>
        /// Records a local disk failure as an ErrorCode phrase; any other InternalErrorCode leaves
        /// ErrorCode unchanged. Example: E_DISK_ACCESS_DENIED stores "Disc access denied", which
        /// ClientErrorCode maps back to E_DISK_ACCESS_DENIED when no detailed code is set, and
        /// which makes IsIOError return true.
        /// </summary>
        internal void InitializeWith(InternalErrorCode errorCode)
        {
            switch (errorCode)
            {
                case InternalErrorCode.E_INSUFFICIENT_DISK_SPACE:
                    ErrorCode = "Device out of memory";
                    break;
                case InternalErrorCode.E_DISK_ACCESS_DENIED:
                    ErrorCode = "Disc access denied";
                    break;
                // This phrase comes back from ClientErrorCode as E_DISK_GENERAL_IO_ERROR, a
                // differently named status, but from MapInternalErrorCode as E_DISK_GENERAL_ERROR.
                case InternalErrorCode.E_DISK_GENERAL_ERROR:
                    ErrorCode = "Disc general error";
                    break;        
            }
        }

        /// <summary>
        /// Extracting error code value from the external response.
        /// </summary>
        internal ErrorStatus ClientErrorCode()
        {
            // A null or empty ErrorCode means success, even if a detailed code is present.
            if(string.IsNullOrEmpty(ErrorCode))
                return ErrorStatus.E_OK;
            // The detailed code wins whenever it is non-empty. Example: errorCode resourceNotFound
            // with detailed code capabilityMissing maps capabilityMissing, which matches no branch
            // and yields E_UNKNOWN_ERROR rather than E_RESOUCE_NOT_FOUND.
            string error = string.IsNullOrEmpty(DetailedErrorCode) ? ErrorCode : DetailedErrorCode;      
            return MapErrorCode(error);
        }

        /// <summary>
        /// Acting as the wrapper to the switch-case operation, that will match the value of the error code
        /// obtained from the external response and will return 
        /// a status of the type ErrorStatus
        /// </summary>
        /// <param name="error">Error code</param>
        /// <returns>Converted client specific error code.</returns>
        private ErrorStatus MapErrorCode(string error)
        {

            // String == is an exact, case-sensitive comparison, so each code must match the
            // service's spelling character for character, and several branches accept more than
            // one code. The first match returns, and anything unmatched, null included, falls
            // through to E_UNKNOWN_ERROR.
            if (error == "emailAddressReserved" || error == "usernameReserved" ||
                error == "emailAddressReservedError")
            {
                return ErrorStatus.E_USERNAME_RESERVED;
            }
            else if (error == "notAuthorized")
            {
                return ErrorStatus.E_NOT_AUTHORIZED;
            }
            else if (error == "invalidMessageFormat")
            {
                return ErrorStatus.E_INVALID_MESSAGE_FORMAT;
            }
            else if (error == "resourceNotFound")
            {
                return ErrorStatus.E_RESOUCE_NOT_FOUND;
            }
            else if (error == "invalidCredentails" || error == "operationFailed")
            {
                return ErrorStatus.E_INVALID_CREDENTIALS;
            }
            else if (error == "emailIdNotAvailable")
            {
                return ErrorStatus.E_EMAILID_NOT_AVAILABLE;
            }
            else if (error == "userNotFound")
            {
                return ErrorStatus.E_INVALID_EMAIL_ADDRESS;
            }
            else if (error == "invalidContact")
            {
                return ErrorStatus.E_INAVLID_PHONE_NUMBER;
            }
            else if (error == "networkUnAvailable")
            {
                return ErrorStatus.E_S_NETWORK_UNAVAILABLE;
            }
            else if (error == "networkTimeout")
            {
                return ErrorStatus.E_TIMEOUT;
            }
            else if (error == "captchaError" || error == "invalidCaptcha")
            {
                return ErrorStatus.E_CAPTCHA_ERROR;
            }
            else if (error == "serviceTagError" || error == "invalidServiceTag")
            {
                return ErrorStatus.E_SERVICETAG_ERROR;
            }
            else if (error == "attributeMissing")
            {
                return ErrorStatus.E_ATTRIBUTE_MISSING;
            }
            else if (error == "attributeSyntaxError")
            {
                return ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR;
            }
            else if (error == "smsSendingFailed")
            {
                return ErrorStatus.E_SMS_SENDING_FAILED;
            }
            else if (error == "emailSendingFailed")
            {
                return ErrorStatus.E_EMAIL_SENDING_FAILED;
            }
            else if (error == "errorNotSignedIn")
            {
                return ErrorStatus.E_NOT_SIGNED_IN;
            }
            else if (error == "errorSignInCancelled")
            {
                return ErrorStatus.E_SIGNIN_CANCELLED;
            }
            else if (error == "errorSharedFileSystemAccessDenied")
            {
                return ErrorStatus.E_SHARED_FILESYSTEM_ACCESS_DENIED;
            }
            else if (error == "Invalid Device Configuration")
            {
                return ErrorStatus.E_INVALID_DEVICE_CONFIGURATION;
            }
            else if (error == "Device Time out of sync")
            {
                return ErrorStatus.E_DEVICE_TIME_OUTOFSYNC;
            }
            else if (error == "Confirm Purchase failed")
            {
				return ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_FAILED;
            }
            else if (error == "Confirm Purchase Cancelled")
            {
                return ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED;
            }
            else if (error == "Update Password Cancelled")
            {
                return ErrorStatus.E_UPDATE_PASSWORD_CANCELLED;
            }
            else if (error == "SignIn Cancelled On Terms NonAcceptance")
            {
                return ErrorStatus.E_TERMS_NOT_ACCEPTED;
            }
            else if (error == "Device out of memory")
            {
                // These three phrases must stay identical to the strings InitializeWith writes, or
                // a locally recorded disk error comes back as E_UNKNOWN_ERROR.
                return ErrorStatus.E_INSUFFICIENT_DISK_SPACE;
            }
            else if (error == "Disc access denied")
            {
                return ErrorStatus.E_DISK_ACCESS_DENIED;
            }
            else if (error == "Disc general error")
            {
                return ErrorStatus.E_DISK_GENERAL_IO_ERROR;
            }
            else if (error == "ageVerificationMethod")
            {
                return ErrorStatus.E_MINOR_REGISTRATION_NOT_ALLOWED;
            }
            else
            {
                return ErrorStatus.E_UNKNOWN_ERROR;
            }
        }

        /// <summary>
        /// Maps to the narrower InternalErrorCode set through checks in a fixed order, where the
        /// first match wins. weakPassword is tested on ErrorCode alone, LoginNeedsApproval on the
        /// preferred code, the disk phrases on ErrorCode alone, and the external-token case needs
        /// both codes together.
        /// </summary>
        internal InternalErrorCode MapInternalErrorCode()
        {
            string error = string.Empty;
            if (string.IsNullOrEmpty(ErrorCode))
                return InternalErrorCode.E_OK;

            // This runs before the detailed code is consulted, so weakPassword wins even when a
            // detailed code is present.
            if (ErrorCode == "weakPassword")
                return InternalErrorCode.E_WEAK_PASSWORD;
            error = string.IsNullOrEmpty(DetailedErrorCode) ? ErrorCode : DetailedErrorCode;
            // Matches whether LoginNeedsApproval arrives as the detailed code or, when there is no
            // detailed code, as ErrorCode.
            if (error == "LoginNeedsApproval")
            {
                return InternalErrorCode.E_LOGIN_NEEDS_APPROVAL;
            }
            // The disk phrases are read from ErrorCode directly, so here they are recognised even
            // when a detailed code is set, unlike in ClientErrorCode.
            if (ErrorCode == "Device out of memory")
                    return InternalErrorCode.E_INSUFFICIENT_DISK_SPACE;
            else if(ErrorCode=="Disc access denied")
                return InternalErrorCode.E_DISK_ACCESS_DENIED;
            else if(ErrorCode=="Disc general error")
                return InternalErrorCode.E_DISK_GENERAL_ERROR; 

            // ErrorCode is non-empty by this point, so Equals is never called on null. Example:
            // operationFailed with detail InvalidOrExpiredExternalToken gives
            // E_INVALID_OR_EXPIRED_EXTERNAL_TOKEN here, whereas ClientErrorCode maps the detail
            // itself and returns E_UNKNOWN_ERROR.
            if(ErrorCode.Equals("operationFailed") && DetailedErrorCode == "InvalidOrExpiredExternalToken")
                return InternalErrorCode.E_INVALID_OR_EXPIRED_EXTERNAL_TOKEN;
           
            return InternalErrorCode.E_UNKNOWN_ERROR;
        }

         internal bool IsIOError()
         {
             // True only for the three disk codes, so the result depends on MapInternalErrorCode
             // reading those phrases from ErrorCode. Anything else, success included, gives false.
             switch (MapInternalErrorCode())
             {
                 case InternalErrorCode.E_DISK_ACCESS_DENIED: 
                 case InternalErrorCode.E_DISK_GENERAL_ERROR:
                 case InternalErrorCode.E_INSUFFICIENT_DISK_SPACE: return true;
             }

             return false;
         }
    }
}
