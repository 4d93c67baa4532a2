using Nokia.Music.Private.Types.Account;


namespace Nokia.Music.Private.Types.Acquire
{
    /// <summary>
    /// Result of a voucher redemption. ErrorStatus is null when no error was reported.
    /// </summary>
    public class RedeemVoucherResponse
    {
        public Subscription Subscription { get; set; }
        public RedeemVoucherError? ErrorStatus { get; set; }
    }
}
