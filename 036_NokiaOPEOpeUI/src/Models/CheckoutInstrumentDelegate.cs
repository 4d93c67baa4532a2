/*
 * Callback signature that receives a single CheckoutInstrument.
 */
namespace Nokia.OPE.OpeUI.Models
{
    public delegate void CheckoutInstrumentDelegate(CheckoutInstrument checkoutInstrument);
}
