// Stand-in for the payment service: the address rules of one country (from cardrules.json).
namespace PaymentService
{
    public sealed class CountryRule
    {
        public bool BillingAddressRequired { get; set; }

        public bool BuyerAddressRequired { get; set; }

        public string PostCodePattern { get; set; }

        public string[] States { get; set; }
    }
}
