/*
 * Result of a voucher redemption: either the subscription it produced or the server's error.
 * Result folds that error into the outcomes the caller acts on.
 */
using Nokia.Music.Private.Types.Account;


namespace Nokia.Music.Private.Types.Acquire
{
    public class RedeemVoucherResponse
    {
        public Subscription Subscription { get; set; }
        public RedeemVoucherError? ErrorStatus { get; set; }

        /// <summary>
        /// The outcome for the app: Success without an error, else the refusal's kind.
        /// </summary>
        public RedeemVoucherResult Result
        {
            get
            {
                // No error means success, whether or not a Subscription was set.
                if (ErrorStatus == null)
                {
                    return RedeemVoucherResult.Success;
                }

                switch (ErrorStatus.Value)
                {
                    case RedeemVoucherError.VoucherExpired:
                        return RedeemVoucherResult.Expired;
                    case RedeemVoucherError.InvalidVoucher:
                        return RedeemVoucherResult.NotFound;
                    case RedeemVoucherError.VoucherUsed:
                    // A voucher used by anyone, including by this user, counts as already
                    // redeemed.
                    case RedeemVoucherError.VoucherUsedByYou:
                        return RedeemVoucherResult.AlreadyRedeemed;
                    case RedeemVoucherError.RedemptionLimitExceeded:
                        return RedeemVoucherResult.RedemptionLimitExceeded;
                    default:
                        // Any error value not listed above becomes Failed.
                        return RedeemVoucherResult.Failed;
                }
            }
        }
    }
}
