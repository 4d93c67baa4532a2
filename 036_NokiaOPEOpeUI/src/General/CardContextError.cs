/*
 * Card context error codes; None, the first value, is the default.
 */
namespace Nokia.OPE.OpeUI.General
{
    public enum CardContextError
    {
        None,

        TooManyStoredCards,

        NoPaymentMethodsAvailable
    }
}
