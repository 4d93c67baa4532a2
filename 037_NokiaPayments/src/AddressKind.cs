namespace Nokia.Payments
{
    /// <summary>
    /// Which address element a new card's address is sent as. A personal address is the card's
    /// billing address; a business address (Brazil, with a tax id) is the buyer address.
    /// </summary>
    public enum AddressKind
    {
        BillingAddress,
        BuyerAddress,
        Personal = BillingAddress,
        Business = BuyerAddress
    }
}
