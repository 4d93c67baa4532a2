namespace GarvaTo.Features
{
    /// <summary>
    /// Encapsulates the results of a purchase attempt, 
    /// this will either be a net billing purchase (where you type your number onto the website and get a sms back with a pin)
    /// or an OTAC operator png which you post to your device where an operator plugin will interpret your billing details and return the TransactionId and SMS contents.
    /// </summary>
    public class OperatorBillingResult
    {
        /// <summary>
        /// TransactionId and Message are always passed as given and may be null when the purchase
        /// errored or was cancelled.
        /// </summary>
        public string TransactionId { get; private set; }
        public string Message { get; private set; }
        public bool Errored { get; private set; }
        public bool Cancelled { get; private set; }

        public OperatorBillingResult(string transactionId, string message, bool errored = false, bool cancelled = false)
        {
            TransactionId = transactionId;
            Message = message;
            Errored = errored;
            Cancelled = cancelled;
        }
    }
}
