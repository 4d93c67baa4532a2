namespace Nokia.Music.Private.Types.Acquire
{
    public enum ProductStoreLinkPlatform
    {
        Android,
        Ios,
        Windows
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
        AlreadySubscribed
    }
}
