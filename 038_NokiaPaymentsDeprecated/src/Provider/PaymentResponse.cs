namespace Nokia.Payments.Deprecated.Provider
{
    /// <summary>
    /// Payment response object.
    /// </summary>
    public class PaymentResponse
    {
        /// <summary>Gets or sets the payment product id.</summary>
        public string PaymentProductId { get; set; }

        /// <summary>Gets or sets the response.</summary>
        public object Response { get; set; }

        /// <summary>Gets or sets the status.</summary>
        public PaymentStatus Status { get; set; }
    }
}
