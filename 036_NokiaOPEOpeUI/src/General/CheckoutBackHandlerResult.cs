/*
 * Back-key outcomes in the checkout pages: Cancel blocks the navigation, GoBack lets it proceed,
 * and GoBackAndNotify notifies the parent application first.
 */
namespace Nokia.OPE.OpeUI.General
{
    public enum CheckoutBackHandlerResult
    {
        Cancel,
        GoBack,
        GoBackAndNotify
    }
}
