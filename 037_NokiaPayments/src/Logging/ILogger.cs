namespace Nokia.Payments.Logging
{
    /// <summary>
    /// The logger the payment library writes to; set through PaymentStateFactory.Logger.
    /// </summary>
    public interface ILogger
    {
        void Error(object caller, string message, params object[] args);

        void Warning(object caller, string message, params object[] args);

        void Info(object caller, string message, params object[] args);

        void Debug(object caller, string message, params object[] args);
    }
}
