using Nokia.Noa.Sdk.Common;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// Defines the server types the SDK can connect to
    /// </summary>
    public enum NoaServer
    {
        /// <summary>
        /// Server type is Production
        /// </summary>
        ServerProduction,

        /// <summary>
        /// Server type is Staging
        /// </summary>
        ServerStaging,

        /// <summary>
        /// Server type is EFSUN
        /// </summary>
        ServerEfsun
    }


    /// <summary>
    /// An enum which has a set of errors used in all methods across the spin.
    /// </summary>
    public enum NoaError
    {
        /// <summary>
        /// Success case
        /// </summary>
        Ok = 0,

        /// <summary>
        /// In case device time is out of sync
        /// </summary>
        DeviceTimeOutOfSync = 1,

        /// <summary>
        /// No sign in exists
        /// </summary>
        NotSignedIn = 2,

        /// <summary>
        /// No network connectivity
        /// </summary>
        NetworkUnavailable = 3,

        /// <summary>
        /// In case user cancels the sign in request
        /// </summary>
        SignInCancelled = 4,

        /// <summary>
        /// Terms not accepted/pending
        /// </summary>
        TermAcceptancePending = 5,

        /// <summary>
        /// A generic error
        /// </summary>
        UnknownError = 6,

        /// <summary>
        /// When the sign in UI could not be created.
        /// </summary>
        FailedToCreateUi = 7,

        /// <summary>
        /// Sign in already exists
        /// </summary>
        SignInAlreadyInProgress = 8,

        /// <summary>
        /// Client details are not correct
        /// </summary>
        InvalidClientDetails = 9,

        /// <summary>
        /// When both username and password are empty.
        /// </summary>
        UserNameOrPasswordEmpty = 10,

        /// <summary>
        /// When IO error occurs while data downloading.
        /// </summary>
        GenericDiskIOError = 11,

        /// <summary>
        /// No sufficient space to download data.
        /// </summary>
        InsufficientDiskSpace = 12,

        /// <summary>
        /// No write access for file operations.
        /// </summary>
        DiskAccessDenied = 13,

        /// <summary>
        /// Accepting NoA terms failed. Minor users cannot register.
        /// </summary>
        MinorRegistrationNotAllowed = 14,

        /// <summary>
        /// Attempt for sign-in has failed during confirm purchase 
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_FAILED = 15,

        /// <summary>
        /// Attempt for sign-in was cancelled during confirm purchase
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED = 16

    }
}

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// NoA Private Error enum
    /// </summary>
    internal enum NoaErrorPrivate
    {
        /// <summary>
        /// Members after Ok are numbered implicitly from 1, so inserting or reordering any member
        /// shifts every later value. These numbers do not match the public NoaError: NotSignedIn is
        /// 1 here but 2 in NoaError. Converting by casting the integer would therefore give the
        /// wrong public code.
        /// </summary>
        Ok = 0,
        NotSignedIn,
        NetworkUnavailable,
        SignInCancelled,
        NotAuthorised,
        InvalidMessageFormat,
        InvalidCredentials,
        UnknownError,
        /// <summary>
        /// This is 8 here but 1 in the public enum, so it must be mapped by name, not by value.
        /// </summary>
        DeviceTimeOutOfSync,
        NokiaAccountFound,
        NokiaAccountNotFound,
        AgeVerificationNeeded,
        AttributeSyntaxError,
        AttributeMissing,
        EmailAddressReservedError,
        AccountAlreadyExistsError,
        RequestTimeOut,
        ProvisioningDataAlreadyUpToDate,
        InvalidSessionOnTermsAcceptance,
        TermsNotAccepted,
        ProvisioningDataNotDownloaded,
        TermsUpdateCancelled,

        /// <summary>
        /// The disk errors are 22 to 24 here, while the matching public codes are 13, 12 and 11, in
        /// reverse order.
        /// </summary>
        DiskAccessDenied,               //No write access for file operations
        InsufficientDiskSpace,          //When enough space is not there to download data
        GenericIOError,                 //When IO error occurs while data downloading
        ErrorInResponse,                //When response is not fine while data downloading
        LoginNeedsApproval,             //When login is not completed due to error in client configuration in manage account

        InvalidClientConfiguration,
        CaptchaError,
        ServiceTagError,

        /// <summary>
        /// This happens when user selects a username while registering which is already reserved.
        /// </summary>
        UserNameReserved,

        /// <summary>
        /// This happens if there is some error while checking minor user scenario.
        /// </summary>
        AgeVerificationError,

        /// <summary>
        /// This happens if user selects a weak password 
        /// </summary>
        BlacklistedPassword,

        /// <summary>
        /// New members belong at the end of the enum. Adding them in the middle renumbers the
        /// confirm-purchase errors below.
        /// </summary>
        SamePassword,
        InvalidDateOfBirth,
        AttributeSyntaxErrorPassword,
        AttributeSyntaxErrorEmail,
        AccountLocked,
        ConfirmUserAccountMismatch,
        /// <summary>
        /// Attempt for sign-in has failed during confirm purchase 
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_FAILED,
        /// <summary>
        /// Attempt for sign-in was cancelled during confirm purchase
        /// </summary>
        E_CONFIRM_PURCHASE_SIGN_IN_CANCELLED,

        // Partner (identity provider) sign-in: whether an account with the partner's address exists.
        AccountAlreadyExists,
        AccountDoesNotExist,

        // Registration: a syntax error in the e-mail attribute, or in another attribute.
        EmailSyntaxError,
        SyntaxError,

        // The names the Windows build's handlers use for "no error" (the same value as Ok).
        NoError = Ok,
        None = Ok,
        Success = Ok
    }

    /// <summary>
    /// With no explicit values, NewsAndOffers is 0 and is also the default of an uninitialised
    /// field.
    /// </summary>
    internal enum PopUpType
    {
        NewsAndOffers,
        UsingAnExistingId,
        PermissionToShare,
        AreYouSure,
        IDontSeeMyId,
        DateOfBirth
    }

    /// <summary>
    /// OAuth20 is 0, so an unset token type reads as OAuth20 rather than OAuth10.
    /// </summary>
    internal enum TokenType
    {
        OAuth20,
        OAuth10
    }

    /// <summary>
    /// ServiceTerms is 0 and is the default. Keep the PrivayPolicy spelling as it stands, because
    /// renaming it breaks any by-name use.
    /// </summary>
    internal enum TermsType
    {
        ServiceTerms,
        PrivayPolicy
    }

    /// <summary>
    /// NoA is 0, so a ConfirmUserType that was never assigned behaves as NoA.
    /// </summary>
    internal enum ConfirmUserType
    {
        NoA,
        IDP,
        Linked,
        Shadow,
        WebFlow
    }

    /// <summary>
    /// Text is 0, so Text is the default format when none is set.
    /// </summary>
    internal enum TermsOfServiceUrlFormat
    {
        Text,
        Html
    }
}
