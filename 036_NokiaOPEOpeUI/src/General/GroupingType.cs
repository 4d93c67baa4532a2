namespace Nokia.OPE.OpeUI.General
{
    /// <summary>
    /// Card types for grouping card input fields.
    /// </summary>
    public enum GroupingType
    {
        /// <summary>
        /// Displays only visa cards.
        /// </summary>
        Visa,

        /// <summary>
        /// Displays only amex cards.
        /// </summary>
        Amex
    }
}
