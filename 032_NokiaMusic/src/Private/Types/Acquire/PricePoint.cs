namespace Nokia.Music.Private.Types.Acquire
{
    public enum ProductStoreLinkPlatform
    {
        Android,
        Ios,
        Windows,
        // Members the callers name that this enum lacked, added after the existing ones.
        Amazon,
        WindowsMarketplace,
        WindowsMarketplaceTest
    }

    /// <summary>
    /// Members have no explicit numbers, so WrongSubscriptionTerritory is 0 and reordering changes
    /// every value.
    /// </summary>
    public enum RedeemVoucherError
    {
        WrongSubscriptionTerritory,
        InvalidVoucher,
        VoucherInactive,
        VoucherExpired,
        VoucherUsed,
        VoucherUsedByYou,
        WrongVoucherType,
        UnknownError,
        AlreadySubscribed,
        // Members the callers name that this enum lacked, added after the existing ones.
        RedemptionLimitExceeded
    }
}
