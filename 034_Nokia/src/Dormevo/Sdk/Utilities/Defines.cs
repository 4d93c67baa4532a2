/*
 * Holds the SDK's shared values. These are error keys and messages, validation regex patterns with
 * their messages, REST path segments and HTTP verbs, and configuration tag names. There are also
 * SMS, consent and server option strings, plus the name of the file WeCare reads for its accept
 * status. Everything is const except EMAIL, IMAGE_DATA and COUNT_CONFIRM_PASSWORD, which are
 * mutable statics shared across the assembly.
 */
namespace Nokia.Dormevo.Sdk.Utilities
{
    internal class Defines
    {

        #region ERROR_MESSAGES

        /// <summary>
        /// Short error identifiers; the last two entries in this group are full sentences instead.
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
        #endregion

        /// <summary>
        /// Internal static and mutable, and null until some code assigns it.
        /// </summary>
        internal static string EMAIL = null;
        
        internal static byte[] IMAGE_DATA = null;
        
        internal const string email_match = @"^[A-Za-z0-9_!#$%\*/\?\|\^\{\}`~&'\+\-=]+(\.[A-Za-z0-9_!#$%\*/\?\|\^\{\}`~&'\+\-=]+)*@[A-Za-z0-9\-]+(\.[A-Za-z0-9\-]+)*(\.[A-Za-z0-9\-]{2,})$";
        internal const string email_does_not_match = @"^.*[\!\#\$\%\*\/\?\|\^\{\}\`\~\&\'\=]+.*$";
        /// <summary>
        /// Matches any text that contains whitespace, such as "pass word".
        /// </summary>
        internal const string password_does_not_match = @"^.*[\s]+.*$";


        /// <summary>
        /// Result strings meaning success or failure.
        /// </summary>
        internal const string matches = "Success";
        internal const string does_not_match = "Fail";
        /// <summary>
        /// Matches "+" followed only by digits: "+12345" matches and "12345" fails. Because \d*
        /// allows zero digits, "+" alone also matches.
        /// </summary>
        internal const string mobile_match = @"^\+\d*$";

        /// <summary>
        /// Mutable static counter shared across the assembly, starting at 0.
        /// </summary>
        internal static int COUNT_CONFIRM_PASSWORD = 0;
       # region Error_Codes

        internal const string REST_CAPTCHA_PATH = "captchas";
        /// <summary>
        /// User-facing English validation messages.
        /// </summary>
        internal const string password_too_short = "Password should be atleast 6 characters";
        internal const string password_has_blank_spaces = "Blank Space not allowed";
        internal const string password_invalid = "|*`<>/ are not allowed in password field";
        internal const string password_password = "Password Can't be \"password\"";
        internal const string email_invalid = "Please enter a valid email address";
        internal const string email_has_invalid_characters = @"Space,!,#,$,%,*,?,|,^,{,},',~,',=,& are not allowed";
        internal const string email_as_password = "Cannot use email as password";

        #endregion
        /// <summary>
        /// Has no effect, since every member is const or static.
        /// </summary>
        public Defines()
        {
        }

        internal const string ServiceId = "OneConsent";
        /// <summary>
        /// HTTP method names as strings.
        /// </summary>
        internal const string HTTP_GET = "GET";
        internal const string HTTP_PUT = "PUT";
        internal const string HTTP_DELETE = "DELETE";
        internal const string HTTP_POST = "POST";
        internal const string STR_TOKENS = "tokens";
        internal const string STR_SERVICES = "services";

        /// <summary>
        /// Fixed English terms-of-service and privacy-policy addresses.
        /// </summary>
        internal const string english_tos = "https://st-account.example/rest/1.0/services/webmail?lang=en&country=US&format=text";
        internal const string english_pp = "https://st-account.example/content/pp_20100816_en.txt";

        #region Configruation Settings Tags
        /// <summary>
        /// The namespace plus element, attribute and setting names of the configuration XML format.
        /// </summary>
        internal const string config_namespace = "http://www.s60.com/xml/confml/2";
        internal const string config_root = "configuration";
        internal const string config_first_child = "feature";
        internal const string config_second_child = "data";
        internal const string config_reference = "ref";
        internal const string config_settings = "setting";
        internal const string config_datatype = "type";
        internal const string config_datatype_sequence = "sequence";
        internal const string config_cbe = "cbe";
        internal const string config_qa_be_number = "qa_be_number";
        internal const string config_sms_enabled_global = "sms_enabled_global";
        internal const string config_sms_mandatory_global = "sms_mandatory_global";
        internal const string config_mcc = "mcc";
        internal const string config_country_name = "country_name";
        internal const string config_default_number = "default_number";
        internal const string config_sms_enabled_country = "sms_enabled_country";
        internal const string config_sms_mandatory_country = "sms_mandatory_country";
        internal const string config_mnc_exception = "mnc_numbers";
        internal const string config_country = "country";        
        #endregion
        /// <summary>
        /// Three SMS options: send with a dialogue, send without one, or don't send.
        /// </summary>
        internal const string send_sms_show_dialogue = "SMS_WITH_DIALOGUE";
        internal const string send_sms_no_dialogue = "SMS_NODIALOGUE";
        internal const string dont_send_sms = "NO_SMS";

        /// <summary>
        /// Consumer-behaviour values for first-time use and for reminders.
        /// </summary>
        internal const string CONSUMER_BEHAVIOR_CHERRY = "first-time-use";
        internal const string CONSUMER_BEHAVIOR_SERVICE_APP = "reminder";

        /// <summary>
        /// Server selectors held as strings: "0" for staging, "1" for production.
        /// </summary>
        internal const string STAGING_SERVER = "0";
        internal const string PRODUCTION_SERVER = "1";

        /// <summary>
        /// Literal messages for precondition failures.
        /// </summary>
        internal const string SILENT_SIGNIN_NOT_PERFORMED_ERROR = "Silent SignIn must be performed before calling LaunchUI";
        internal const string VALID_SESSION_ERROR = "Session already exists.";
        internal const string INVALID_SESSION_ERROR = "Session does not exist.";
        internal const string USER_PASSWORD_EMPTY_ERROR = "Username or Password cannot be empty.";
        internal const string LANGUAGE_COUNTRY_EMPTY_ERROR = "Language or Country cannot be empty.";
        internal const string IMEI_NULL_ERROR = "IMEI is null";
        internal const string REGISTRATION_DATA_EMPTY = "Registration data cannot be empty";

        /// <summary>
        /// REST path segments; BACK_SLASH holds "/".
        /// </summary>
        internal const string REST_RESET_PASSWORD_PATH = "simplifiedpasswordrecovery";
        internal const string REST_TOS_UPDATE_PATH = "terms";
        internal const string REST_SEND = "send";
        internal const string REST_ACCOUNT_PATH = "accounts";
        internal const string REST_PHONE_ACTIVATION_PATH = "phoneactivationregistration";
        internal const string REST_DEVICE_ACTIVATION_PATH = "deviceactivation";
        internal const string REST_CONSENT_QUERY_VARIANT_PATH = "consentqueryvariant";
        internal const string REST_AUTO_DETECT_PATH = "autodetection";
        internal const string BACK_SLASH = "/";
        internal const string OPEN_BRACKET = "(";
        internal const string CLOSE_BRACKET = ")";

        internal const string REST_DEVICES_PATH = "devices";
        internal const string REST_ACTIVATION_DATE = "activation-date";

        internal const string QUESTION_MARK_SEPARATOR = "?";

        internal const string EQUALTO = "=";
        /// <summary>
        /// Text values of the four SMC_ options.
        /// </summary>
        internal const string SMC_IMPLICIT_TEXT = "implicit";
        internal const string SMC_PRETICKED_TEXT = "pre-ticked";
        internal const string SMC_UNTICKED_TEXT = "un-ticked";
        internal const string SMC_UNTICKEDWITHCOPYTEXT_TEXT = "un-tickedWithCopyText";

        /// <summary>
        /// Isolated-storage file name read by the WeCare constructor; content of "true" turns on
        /// its WeCare mode.
        /// </summary>
        internal const string CHERRY_ACCEPT_STATUS_FILE = "cherryacceptstatus";
    }
}
