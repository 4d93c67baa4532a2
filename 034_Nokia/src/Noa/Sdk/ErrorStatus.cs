namespace Nokia.Noa.Sdk
{
    /// <summary>
    /// Error Status codes for NoA
    /// </summary>
    public enum ErrorStatus
    {
        /// <summary>
        /// No error / successfull response
        /// </summary>
        E_OK = 600,

        /// <summary>
        /// A UI using a reserved UI layout was requested but the current application or
        /// UI implementation is using non-compatible UI layout.
        /// </summary>
        E_UI_NOT_SUPPORTED,

        /// <summary>
        /// Server returned 400 bad request
        /// </summary>
        E_INVALID_REQUEST = 700,

        /// <summary>
        /// Network connection not available to device.
        /// </summary>
        E_S_NETWORK_UNAVAILABLE = 706,

        /// <summary>
        /// Network transaction failed.
        /// </summary>
        E_S_NETWORK_FAILURE,

        /// <summary>
        /// The user has not signed in.
        /// </summary>
        E_NOT_SIGNED_IN,

        /// <summary>
        /// The user cancelled the sign in operation.
        /// </summary>
        E_SIGNIN_CANCELLED,

        /// <summary>
        /// SSL certificate validation in device failed.
        ///
        /// Either the server certificate was invalid or date / time in device is not correct.
        /// User must correct the problem before re-trying operation.
        /// </summary>
        E_S_SSL_HANDSHAKE_FAILED = 711,

        /// <summary>
        /// Username already taken or reserved
        /// </summary>
        E_USERNAME_RESERVED,

        /// <summary>
        /// Authorization failure found. 
        /// </summary>
        E_NOT_AUTHORIZED,

        /// <summary>
        /// The message syntax was in valid.
        /// </summary>
        E_INVALID_MESSAGE_FORMAT,

        /// <summary>
        /// Resource not found
        /// </summary>
        E_RESOUCE_NOT_FOUND,

        /// <summary>
        /// Username and password not correct
        /// </summary>
        E_INVALID_CREDENTIALS,

        /// <summary>
        /// Email address not available
        /// </summary>
        E_EMAILID_NOT_AVAILABLE,

        /// <summary>
        /// Email address invalid
        /// </summary>
        E_INVALID_EMAIL_ADDRESS,

        /// <summary>
        /// Mobile phone number in invalid
        /// </summary>
        E_INAVLID_PHONE_NUMBER,

        /// <summary>
        /// A timeout occurred during network request.
        /// </summary>
        E_TIMEOUT,

        /// <summary>
        /// Captcha error
        /// </summary>
        E_CAPTCHA_ERROR,

        /// <summary>
        /// ServiceTag use does not correspond to calling application
        /// </summary>
        E_SERVICETAG_ERROR,

        /// <summary>
        /// Failed due to missing attribute in request
        /// </summary>
        E_ATTRIBUTE_MISSING,

        /// <summary>
        /// Failed due to attribute validation failure
        /// </summary>
        E_ATTRIBUTE_SYNTAX_ERROR,

        /// <summary>
        /// Sending SMS failed
        /// </summary>
        E_SMS_SENDING_FAILED,

        /// <summary>
        /// Sending email failed
        /// </summary>
        E_EMAIL_SENDING_FAILED,

        /// <summary>
        /// Unknown error.
        /// </summary>
        E_UNKNOWN_ERROR,

        /// <summary>
        /// Access to shared device file system denied.
        /// </summary>
        E_SHARED_FILESYSTEM_ACCESS_DENIED,

        /// <summary>
        /// Confirm purchase sign in failed.
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_FAILED,

        /// <summary>
        /// Confirm purchase sign in cancelled.
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED,

        /// <summary>
        /// Reset password sign in cancelled.
        /// </summary>
        E_UPDATE_PASSWORD_CANCELLED,

        /// <summary>
        /// NoA has detected an invalid device configuration : Such as missing time zone, device time etc.
        /// </summary>
        E_INVALID_DEVICE_CONFIGURATION = 801,

        /// <summary>
        /// Some user is trying to sign in as another user through the unified account.
        /// </summary>
        E_ACCOUNT_PRE_DETECTED,

        /// <summary>
        /// device time invalid
        /// </summary>
        E_DEVICE_TIME_OUTOFSYNC,

        /// <summary>
        /// Internal error code. To Login with an existing user, one has to accept tos.
        /// </summary>
        E_TERMS_NOT_ACCEPTED,

        /// <summary>
        /// Device do not have enough space
        /// </summary>
        E_INSUFFICIENT_DISK_SPACE,

        /// <summary>
        /// minor child not allowed for creation
        /// </summary>
        E_MINOR_REGISTRATION_NOT_ALLOWED,

        /// <summary>
        /// Some other process is accessing shared file , device storage is unaccessible temporarily.
        /// </summary>
        E_DISK_ACCESS_DENIED,

        /// <summary>
        /// some common issue with disk operations(read/write/no file ..) that does not convery the correct reasoning.
        /// </summary>
        E_DISK_GENERAL_IO_ERROR,
    }    
}
