namespace Nokia.Payments
{
    /// <summary>
    /// What a payment authorisation is made for: the payment product id, its price and currency.
    /// </summary>
    public interface IProduct
    {
        string Id { get; }

        string Currency { get; }

        double Price { get; }

        bool IncludesTax { get; }
    }
}
