namespace Nokia.Payments.States
{
    /// <summary>
    /// A Nokia account response containing an authenticated token and a user id.
    /// </summary>
    public sealed class PaymentAccountResponse
    {
        /// <summary>
        /// Values are set only here, because the setters are private.
        /// </summary>
        public PaymentAccountResponse(bool status, string token, string userId)
        {
            Status = status;
            Token = token;
            UserId = userId;
        }
        /// <summary>
        /// Status is only stored here. Nothing in this class checks it against Token or UserId.
        /// </summary>
        public bool Status { get; private set; }
        public string Token { get; private set; }
        public string UserId { get; private set; }
    }
}
