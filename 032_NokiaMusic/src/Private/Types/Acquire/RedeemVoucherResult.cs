namespace Nokia.Music.Private.Types.Acquire
{
    /// <summary>
    /// The outcome of redeeming a voucher as the app shows it (RedeemVoucherResponse.Result);
    /// Failed covers every refusal without a dialog of its own.
    /// </summary>
    public enum RedeemVoucherResult
    {
        Success,
        Expired,
        NotFound,
        AlreadyRedeemed,
        RedemptionLimitExceeded,
        Failed
    }
}
