namespace Nokia.Payments.PaymentService
{
    /// <summary>
    /// The payment library's configuration, supplied by the application.
    /// </summary>
    public interface IPaymentSettings
    {
        /// <summary>
        /// Base address of the payment service, e.g. "https://payment.example"; requests go to
        /// paths below it. Point it at the local stand-in (http://127.0.0.1:PORT) on this machine.
        /// </summary>
        string ServiceDomain { get; }

        /// <summary>
        /// Service id of this client in purchase and authorization requests.
        /// </summary>
        string ClientServiceID { get; }

        /// <summary>
        /// Service id of this client in card context and add card requests.
        /// </summary>
        string CreditCardClientServiceID { get; }
    }
}
