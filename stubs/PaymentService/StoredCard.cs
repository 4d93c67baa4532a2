// Stand-in for the payment service: a card stored on an account.
using System;

namespace PaymentService
{
    public sealed class StoredCard
    {
        public string Id { get; set; }

        public string Type { get; set; }

        public string NickName { get; set; }

        /// <summary>
        /// The masked number, e.g. "**** 1111".
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// Last day of the expiry month.
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        public bool UserPreferred { get; set; }

        public int CscLength { get; set; }

        public string AddressId { get; set; }
    }
}
