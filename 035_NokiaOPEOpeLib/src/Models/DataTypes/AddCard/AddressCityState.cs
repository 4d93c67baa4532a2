/*
 * Holds one city and state pair; BillingAddress and BuyerAddress take the first pair that post
 * code matching returns.
 */
namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    public class AddressCityState
    {
        public string City { get; set; }
        public string State { get; set; }
    }
}
