namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// The payment providers the service knows, by the id their names parse from.
    /// </summary>
    public enum ProviderId
    {
        Unknown,
        OperatorBilling,
        CreditCard,
    }
}
