// Stand-in for the payment service: a billing address stored on an account with a card.
namespace PaymentService
{
    public sealed class StoredAddress
    {
        public string Id { get; set; }

        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostCode { get; set; }

        public string Country { get; set; }
    }
}
