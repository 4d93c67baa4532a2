using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// Defines what a client can expect if the subscription state changes to the state defined in StatusCode.
    /// </summary>
    public enum SubscriptionConflictType
    {
        /// <summary>
        /// Not defined. This should never happen and have to be a bug in the service.
        /// </summary>
        None = 0,

        /// <summary>
        /// Subscription is not eligible to redeem because user already have active subscription.
        /// </summary>
        AlreadySubscribed = 1,

        /// <summary>
        /// Subscription is not valid because account is too new or already connected to another Nokia account.
        /// </summary>
        Ineligible = 2,

        /// <summary>
        /// Subscription is not activa in the region defined by the client.
        /// </summary>
        WrongSubscriptionTerritory = 3,

        /// <summary>
        /// The subscription is held through another provider.
        /// </summary>
        OtherProviderSubscription = 4,

        /// <summary>
        /// The subscription was bought in another store.
        /// </summary>
        OtherStoreGarvaToSubscription = 5,

        /// <summary>
        /// The product is already in the user's collection.
        /// </summary>
        AlreadyInCollection = 6,

        /// <summary>
        /// The user's music pass must be refreshed.
        /// </summary>
        RefreshMusicPass = 7
    }

    /// <summary>
    /// Defines possible reasons to a failed payment.
    /// </summary>
    public enum SubscriptionPaymentFailure
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Payment instrument has expired.
        /// </summary>
        PaymentInstrumentExpired = 1,

        /// <summary>
        /// No suitable payment instrument is configured.
        /// </summary>
        NosuitablePaymentInstrument = 2,

        /// <summary>
        /// Authorization for the payment was failed.
        /// </summary>
        PaymentAuthorizationFailed = 3
    }

    /// <summary>
    /// Represents subscription statuses.
    /// </summary>
    public enum SubscriptionStatus
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// The subscription is active.
        /// </summary>
        Active = 1,

        /// <summary>
        /// The subscription has expired.
        /// </summary>
        Expired = 2,

        /// <summary>
        /// The subscriptions payment is pending.
        /// </summary>
        PaymentPending = 3,

        /// <summary>
        /// The subscriptions payment has failed.
        /// </summary>
        PaymentFailed = 4,

        /// <summary>
        /// The subscription has been cancelled.
        /// </summary>
        Cancelled = 5,

        /// <summary>
        /// The subscription has been terminated.
        /// </summary>
        Terminated = 6,
        // Members the callers name that this enum lacked, added after the existing ones.
        Subscribed = 7,
        AdFreeTrial = 8,
        SystemGrace = 9,
        EvaluationDisabled = 10,
        CmgActivationPending = 11,
        NotSubscribed = 12,
        Overridden = 13,
        SubscribedFromTrial = 14,
        Trial = 15
    }

    /// <summary>
    /// Defines subscription types for premium (and trial) subscriptions.
    /// </summary>
    public enum SubscriptionType
    {
        /// <summary>
        /// Unknown is 0, so an unassigned field reads as Unknown and not as a real subscription
        /// type. Keep it at 0 if members are added, as every other enum in this file keeps its
        /// "nothing" value at zero.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Nokia GarvaTo unlimited
        /// </summary>
        PremiumMixes = 1,

        /// <summary>
        /// Nokia Music
        /// </summary>
        UnlimitedMusic = 2,

        /// <summary>
        /// Values 1 to 3 are plain numbers, not flags, so a subscription holds exactly one type.
        /// Changing the numbers of existing members would change the meaning of any value already
        /// stored or exchanged as a number, so add new types after Credit.
        /// </summary>
        Credit = 3,
        // Members the callers name that this enum lacked, added after the existing ones.
        RadioPlusAccess = 4,
        RadioPlusUnlimited = 5
    }

    /// <summary>
    /// Defines the type of unlimited downloads a user has.
    /// </summary>
    public enum UnlimitedDownloadsStatus
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// User has Digital Rights Protected music.
        /// </summary>
        Drm = 1,

        /// <summary>
        /// User has DrmFree music.
        /// </summary>
        DrmFree = 2
    }
}
