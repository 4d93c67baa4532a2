namespace Nokia.OPE.OpeUI.General
{
    /// <summary>
    /// Enumerator for the input fields.
    /// </summary>
    public enum InputField
    {
        /// <summary>
        /// No input field.
        /// </summary>
        None,

        /// <summary>
        /// The card holder name input field.
        /// </summary>
        CardHolderName,

        /// <summary>
        /// The card number input field.
        /// </summary>
        CardNumber,

        /// <summary>
        /// The start date input field.
        /// </summary>
        StartDate,

        /// <summary>
        /// The expiry date input field.
        /// </summary>
        Expiry,

        /// <summary>
        /// The issue code input field.
        /// </summary>
        IssueCode,

        /// <summary>
        /// The csc input field.
        /// </summary>
        CSC,

        /// <summary>
        /// The nickname input field.
        /// </summary>
        Nickname,

        /// <summary>
        /// The buyer address us zip code input field.
        /// </summary>
        USZipCode,

        /// <summary>
        /// The buyer address us street input field.
        /// </summary>
        USStreet,

        /// <summary>
        /// The buyer address brazil cpf input field.
        /// </summary>
        BRCPF,

        /// <summary>
        /// The buyer address brazil zip code input field.
        /// </summary>
        BRZipCode,

        /// <summary>
        /// The buyer address brazil street input field.
        /// </summary>
        BRStreet
    }
}
