namespace Nokia.Payments.PaymentService.ServiceModels
{
    /// <summary>
    /// Outcome of a payment service call.
    /// </summary>
    public enum CallState
    {
        OK,
        FAIL
    }
}
