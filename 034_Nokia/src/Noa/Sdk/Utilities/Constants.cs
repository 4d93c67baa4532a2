/*
 * Collect the string and number constants shared across the SDK: error codes and messages,
 * patterns for email, password and mobile input, and REST path segments with query separators. It
 * also holds XML element and attribute names, OAuth 2.0 parameter names and a semaphore timeout.
 * Most members are const, which the compiler copies into each use. A few are static fields, which
 * stay writable at runtime. String == is ordinal and case-sensitive, so renaming an identifier
 * changes nothing at runtime, while changing a value changes what matches.
 */
using System;
using Nokia.Noa.Sdk.Utilities.Converters;
using System.Text.RegularExpressions;

namespace Nokia.Noa.Sdk.Utilities
{
    partial class Constants
    {
        #region Error Constants

        internal const string Facebook = "facebook";

        /// <summary>
        /// This region mixes short camel-case codes such as errorUnknown with full English
        /// sentences such as Device out of memory. The identifier style does not tell which kind a
        /// value is.
        /// </summary>
        internal const string ERROR_UNKNOWN = "errorUnknown";

        internal const string ERROR_TOSURL_RESOURCE_NOT_FOUND = "resourceNotFound";

        internal const string ERROR_NETWORK_UNAVAILABLE = "networkUnAvailable";

        internal const string ERROR_NETWORK_TIMEOUT = "networkTimeout";

        internal const string ERROR_NOT_SIGNED_IN = "errorNotSignedIn";

        internal const string ERROR_SIGN_IN_CANCELLED = "errorSignInCancelled";

        internal const string ERROR_SHARED_FILESYSTEM_ACCESS_DENIED = "errorSharedFileSystemAccessDenied";

        internal const string ERROR_UI_NOT_SUPPORTED = "Requested User Interface is not supported";

        internal const string ERROR_INVALID_DEVICE_CONFIG = "Invalid Device Configuration";

        internal const string ERROR_DEVICE_TIME_OUT_OF_SYNC = "Device Time out of sync";

        internal const string ERROR_CAPTCHA_INVALID = "invalidCaptcha";

        internal const string ERROR_EMAIL_RESERVED = "emailAddressReserved";

        internal const string ERROR_EMAIL_RESERVED_ERROR = "emailAddressReservedError";

        internal const string ERROR_USERNAME_RESERVED = "usernameReserved";

        internal const string ERROR_NOT_AUTHORIZED = "notAuthorized";

        internal const string ERROR_INVALID_MESSAGE_FORMAT = "invalidMessageFormat";

        internal const string ERROR_INVALID_CREDENTIALS = "invalidCredentails";

        internal const string ErrorOperationFailed = "operationFailed";

        internal const string LoginNeedsApproval = "LoginNeedsApproval";

        internal const string ERROR_EMAIL_NOT_AVAILABLE = "emailIdNotAvailable";

        internal const string ERROR_USER_NOT_FOUND = "userNotFound";

        internal const string ERROR_CAPTCHA = "captchaError";

        internal const string ERROR_INVALID_CONTACT = "invalidContact";

        internal const string ERROR_SERVICE_TAG = "serviceTagError";

        internal const string ERROR_ATTRIBUTE_MISSING = "attributeMissing";

        internal const string ERROR_ATTRIBUTE_SYNTAX = "attributeSyntaxError";

        internal const string ERROR_SMS_SENDING_FAILED = "smsSendingFailed";

        internal const string ERROR_EMAIL_SENDING_FAILED = "emailSendingFailed";

        internal const string ERROR_OPERATION_CANNOT_BE_COMPLETED = "Operation cannot be completed";

        internal const string ERROR_INVALID_TOKEN_TYPE = "Token type is Invalid";

        internal const string ErrorConfirmPurchaseFailed = "Confirm Purchase failed";

        internal const string ErrorConfirmPurchaseCancelled = "Confirm Purchase Cancelled";

        internal const string UpdatePasswordCancelled = "Update Password Cancelled";

        internal const string ErrorTermsNotAccepted = "SignIn Cancelled On Terms NonAcceptance";

        /// <summary>
        /// The value does not echo the identifier's words, so a search for those words will not
        /// find it.
        /// </summary>
        internal const string ErrorMinorRegistration = "ageVerificationMethod";

        internal const string ERROR_DEVICE_OUT_OF_MEMORY = "Device out of memory";

        /// <summary>
        /// All lowercase, like the three entries below it; an ordinal comparison with
        /// operationCancelled would not match.
        /// </summary>
        internal const string OperationCancelled = "operationcancelled";

        internal const string InvalidServiceId = "invalidserviceid";

        internal const string InvalidClientId = "invalidclientid";

        internal const string GeneralError = "generalerror";

        internal const string WeakPassword = "weakPassword";

        internal const string ERROR_DISK_ACCESS_DENIED = "Disc access denied";

        internal const string ERROR_DISK_GENERAL_ERROR = "Disc general error";

        internal const string ERROR_INVALID_OR_EXPIRED_EXTERNAL_TOKEN = "InvalidOrExpiredExternalToken";

        internal const string ERROR_INVALID_SERVICE_TAG = "invalidServiceTag";

        #endregion Error Constants

        #region Regex Match strings

        internal const string EMAIL_MATCH = @"^[A-Za-z0-9_!#$%\*/\?\|\^\{\}`~&'\+\-=]+(\.[A-Za-z0-9_!#$%\*/\?\|\^\{\}`~&'\+\-=]+)*@[A-Za-z0-9\-\u002D\u0030-\u0039\u0041-\u005A\u0061-\u007A\u00A1-\uFFEF]+(\.[A-Za-z0-9\-\u002D-\u002E\u0030-\u0039\u0041-\u005A\u0061-\u007A\u00A1-\uFFEF]+)*(\.[A-Za-z0-9\-\u002D\u0030-\u0039\u0041-\u005A\u0061-\u007A\u00A1-\uFFEF]{2,})$";

        /// <summary>
        /// Matches any text that contains at least one of the listed symbols at any position,
        /// rather than testing the whole address.
        /// </summary>
        internal const string InvalidCharactersForEmail = @"^.*[\!\#\$\%\*\/\?\|\^\{\}\`\~\&\'\=]+.*$";

        /// <summary>
        /// Matches any text containing whitespace; in .NET, \s also covers tabs, line breaks and
        /// Unicode spaces.
        /// </summary>
        internal const string InvalidCharactersForPassword = @"^.*[\s]+.*$";

        /// <summary>
        /// Plain result strings, not patterns.
        /// </summary>
        internal const string MATCHES = "Success";

        internal const string DOES_NOT_MATCH = "Fail";

        /// <summary>
        /// Matches a leading + followed only by digits, so +12345 matches and 12345 fails. Because
        /// \d* allows zero digits, a lone + matches too.
        /// </summary>
        internal const string MOBILE_MATCH = @"^\+\d*$";

        #endregion Regex Match Strings

        #region Rest strings

        /// <summary>
        /// Path segments carry no slashes and need FORWARD_SLASH to be joined, unlike RestUrl and
        /// StopNotification, which already end in one.
        /// </summary>
        internal const string REST_CAPTCHA_PATH = "captchas";

        /// <summary>
        /// This is the OneConsent serivce ID.
        /// </summary>
        internal const string OneConsent = "OneConsent";

        // HTTP Methods
        internal const string HTTP_GET = "GET";

        internal const string HTTP_PUT = "PUT";

        internal const string HTTP_DELETE = "DELETE";

        internal const string HTTP_POST = "POST";

        //Error strings
        internal const string SILENT_SIGNIN_NOT_PERFORMED_ERROR = "Silent SignIn must be performed before calling LaunchUI";

        /// <summary>
        /// The entries from here through REGISTRATION_DATA_EMPTY are English sentences; path
        /// segments resume after them.
        /// </summary>
        internal const string VALID_SESSION_ERROR = "Session already exists.";

        internal const string INVALID_SESSION_ERROR = "Session does not exist.";

        internal const string USER_PASSWORD_EMPTY_ERROR = "Username or Password cannot be empty.";

        internal const string LANGUAGE_COUNTRY_EMPTY_ERROR = "Language or Country cannot be empty.";

        internal const string CannotPerformOperation = "Cannot perform operation.";

        internal const string EmailOrMobileRequiredError = "Password recovery require either email or mobile.";

        internal const string IMEI_NULL_ERROR = "IMEI is null";

        internal const string API_NOT_AUTHORIZED = "Invalid access to API";

        internal const string REGISTRATION_DATA_EMPTY = "Registration data cannot be empty";

        internal const string REST_RESET_PASSWORD_PATH = "simplifiedpasswordrecovery";

        internal const string REST_TOS_UPDATE_PATH = "terms";

        internal const string REST_SEND = "send";

        internal const string REST_ACCOUNT_PATH = "accounts";

        internal const string REST_CONSENT_QUERY_VARIANT_PATH = "consentqueryvariant";

        internal const string REST_AUTO_DETECT_PATH = "autodetection";

        internal const string REST_PROFILE_PATH = "profile";

        internal const string RESTLINKACCOUNTPATH = "linkaccount";

        /// <summary>
        /// Single-character pieces for assembling URLs: RestUrl + REST_ACCOUNT_PATH +
        /// QUESTION_MARK_SEPARATOR + key + EQUALTO + value gives rest/1.0/accounts?key=value.
        /// </summary>
        internal const string FORWARD_SLASH = "/";

        internal const string OPEN_BRACKET = "(";

        internal const string CLOSE_BRACKET = ")";

        internal const string REST_DEVICES_PATH = "devices";

        internal const string QUESTION_MARK_SEPARATOR = "?";

        internal const string EQUALTO = "=";

        internal const string AMPERSAND = "&";

        internal const string OAUTH_TYPE_20 = "oauth20";

        /// <summary>
        /// Static rather than const, so it can be assigned at runtime, and every reader sees the
        /// latest assignment.
        /// </summary>
        internal static string ProvisioningServerUrl = String.Empty;

        /// <summary>
        /// Ends in a slash, so appending REST_PROFILE_PATH directly gives rest/1.0/profile.
        /// </summary>
        internal static string RestUrl = "rest/1.0/";

        internal const string Semicolon = ";";

        internal const string OpenCurlyBrace = "{";

        internal const string CloseCurlyBrace = "}";

        internal static string StopNotification = "stopnotification/";


        #endregion Rest Strings

        #region SMC Status Values Strings

        internal const string SMC_IMPLICIT_TEXT = "implicit";

        //Holds the constant Preticked from OneConsent Client Library
        internal const string SMC_PRETICKED_TEXT = "pre-ticked";

        //Holds the constant Unticked from OneConsent Client Library
        internal const string SMC_UNTICKED_TEXT = "un-ticked";

        //Holds the constant UntickedWithCopyText from OneConsent Client Library
        internal const string SMC_UNTICKEDWITHCOPYTEXT_TEXT = "un-tickedWithCopyText";

        // Oneconsent Cherry accept file name

        internal const string CHERRY_ACCEPT_STATUS_FILE = "cherryacceptstatus";

        //Used when sending SMS from the default messaging application and launches this application and
        //shows the UI dialogue after the message has been sent.
        internal const string SEND_SMS_SHOW_DIALOGUE = "SMS_WITH_DIALOGUE";

        //Used when sending SMS from the default messaging application after receiving the appound data
        //for that message. The sdk will not be launched.
        internal const string SEND_SMS_NO_DIALOGUE = "SMS_NODIALOGUE";

        //Used when not sending SMS and the users email or mobile number will be sent using force exchange.
        internal const string DONT_SEND_SMS = "NO_SMS";
        #endregion SMC Status Values Strings

        #region Provisioning Server XML Element Attribute Names
        /// <summary>
        /// XML element names. System.Xml lookups by name are case-sensitive, so a lookup with
        /// different casing, such as externalidentities, finds nothing.
        /// </summary>
        internal const string STR_TOKENS = "tokens";

        internal const string STR_SERVICES = "services";

        internal const string ExternalIdentities = "externalIdentities";

        internal const string FEDERATION = "federation";

        internal const string PROV = "prov";

        internal const string PROVISIONING = "provisioning";
        #endregion Provisioning Server XML Element Attribute Names

        #region Provisioning Server XML Attribute Constants

        /// <summary>
        /// FeatureVersion is the string 1, not a number, so it can be written straight into an
        /// attribute value.
        /// </summary>
        internal const string CLIENTVERSION = "clientVersion";

        internal const string DATAVERSION = "dataVersion";

        internal const string Features = "features";

        internal const string FeatureVersion = "1";

        internal const string LANGUAGES = "languages";

        internal const string BUNDLE = "bundle";

        /// <summary>
        /// OAUTH20 and OAUTH10 keep the dot and upper case, while OAUTH_TYPE_20 in the REST region
        /// is a separate value, oauth20.
        /// </summary>
        internal const string TOKEN_TYPE = "TOKENTYPE";

        internal const string OAUTH20 = "OAUTH2.0";

        internal const string OAUTH10 = "OAUTH1.0";

        internal const string TOKEN_CREATION = "tokenCreation";

        internal const string HashedMSIN = "hashedMSIN";

        internal const string Mcc = "mcc";

        internal const string Mnc = "mnc";

        internal const string MobilePhoneSerialNumber = "mobilePhoneSerialNumber";

        internal const string OauthConsumerKey = "oauth_consumer_key";

        /// <summary>
        /// The HTTP Cache-Control header and its max-age directive, whose value is a number of
        /// seconds.
        /// </summary>
        internal const string MaxAgeTag = "max-age";

        internal const string CacheControlTag = "Cache-Control";

        /// <summary>
        /// Multi-character separators held in static fields; reassigning one at runtime changes
        /// every string built with it afterwards.
        /// </summary>
        internal static string KeyValSep = "_#_";

        internal static string CredSep = "__:<->:__";

        /// <summary>
        /// Both version labels hold the same text but are separate fields, so changing one leaves
        /// the other as it is.
        /// </summary>
        internal static string AppStore_Encryption_Version = "version1.0";

        internal static string NoaCryptor_Encryption_Version = "version1.0";

        /// <summary>
        /// 120 * 1000 = 120000 milliseconds, which is two minutes.
        /// </summary>
        internal const int WaitingTimeForSemaphoreInMilliSeconds = 120 * 1000;

        #endregion Provisioning Server XML Attribute Constants

        #region char constants

        /// <summary>
        /// char counterparts of AMPERSAND, Semicolon and EQUALTO, for APIs that take a char, such
        /// as String.Split.
        /// </summary>
        internal const char AmpersandChar='&';

        internal const char SemicolonChar=';';

        internal const char EqualToChar = '=';

        #endregion char constants

        internal const string XmlContent = "XMLContent";

        internal const string OAuth2Params = "OAuth2Params";

        /// <summary>
        /// Parameter names spelled as OAuth 2.0 defines them.
        /// </summary>
        internal const string GrantType = "grant_type";

        internal const string RefreshToken="refresh_token";

        internal const string AccessToken = "access_token";

        internal const string ClientId = "client_id";

        internal const string ClientSecret = "client_secret";

        internal const string OAuth2 = "oauth2";

        /// <summary>
        /// In OAuth 2.0 this is a grant_type value, not a parameter name like the entries around
        /// it.
        /// </summary>
        internal const string AuthorizationCode = "authorization_code";

        internal const string RedirectUri = "redirect_uri";

        internal const string ServiceId = "serviceId";

        internal const string ErrorCode = "error_code";

        internal const string Code = "code";

        internal const string NormalAccountType = "normal";

        internal const string ShadowAccountType = "shadow";

        /// <summary>
        /// XML namespace names compare as exact text, so even one changed character puts elements
        /// in a different namespace.
        /// </summary>
        internal const string Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        internal const string ProvisioningNamespace = "http://account.nokia.com/schemas/provisioning/v1_0";

        /// <summary>
        /// Holds the same value as the service ID constant in the REST region, but it is a separate
        /// member; changing one does not change the other.
        /// </summary>
        internal const string SMCServiceID = "OneConsent";

        internal const string SharedStoreFileName = "sso_share";


    }
}
