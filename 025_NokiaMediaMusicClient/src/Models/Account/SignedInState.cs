namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Defines the outcome of a sign-in attempt, conditions range from a successful silent sign-in through
    /// user cancels.
    /// </summary>
    public enum SignedInState
    {
        /// <summary>
        /// No state, this is an erroneous transient state only.
        /// </summary>
        None,

        /// <summary>
        /// Sign-in was cancelled, this happens if a prompt to the user to enter credentials is presented and the user
        /// bails out by pressing the back button.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The security token service (SSO) failed to provide credentials.
        /// </summary>
        SsoFailure,

        /// <summary>
        /// The sign-in yielded a request for credentials by the user, and this form was submitted.
        /// </summary>
        Prompted,

        /// <summary>
        /// The sign-in was a silent one - the cached credentials were submitted and were sufficient to produce
        /// an authenticated session.
        /// </summary>
        Silent,

        /// <summary>
        /// The sign-in was prompted, i.e. the user was forced to submit credentials that were incorrect.
        /// </summary>
        CredentialFailure,

        /// <summary>
        /// Activation of the Nokia Music Unlimited purchase of the application failed.
        /// </summary>
        NmuActivationFailure,
    
        /// <summary>
        /// The Nokia Music Unlimited service has activated enough times on devices that halts further activations.
        /// In other words, there is already an active Mango Mode (the account in question) enabled device for this service.
        /// </summary>
        AlreadyRegisteredDevice,

        /// <summary>
        /// The user was signed-out.
        /// </summary>
        SignedOut,

        /// <summary>
        /// The required Nokia Music Unlimited service purchase by the user was activated against the application.
        /// </summary>
        NmuActivated,

        /// <summary>
        /// The call to return device services entitlements service failed
        /// </summary>
        DeviceEntitlementsFailed,

        /// <summary>
        /// Nokia music unlimited has expired.
        /// </summary>
        NmuSubscriptionEnded,

        /// <summary>
        /// The user did not agree to merge the device.
        /// </summary>
        NmuMergeDeclined,

        /// <summary>
        /// The call to return device services entitlements service failed with a service error
        /// </summary>
        DeviceEntitlementsServiceError,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        LoggedOut = SignedOut,
        NotSigned = None
    }
}
