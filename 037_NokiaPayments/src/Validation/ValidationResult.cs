namespace Nokia.Payments.Validation
{
    /// <summary>
    /// Outcome of checking one field of a card or address.
    /// </summary>
    public enum ValidationResult
    {
        Ok,
        RequiredNotPresent,
        LengthMismatch,
        FormatMismatch,
        Expired
    }
}
