namespace Nokia.Payments
{
    /// <summary>
    /// A way to pay held by the user's payment account, e.g. a stored <see cref="CreditCard"/>.
    /// </summary>
    public interface IPaymentInstrument
    {
        string Id { get; }

        string DisplayName { get; }

        bool Default { get; set; }
    }
}
