/*
 * Lists card and purchase actions; None, the first value, is the default.
 */
namespace Nokia.OPE.OpeUI.General
{
    public enum ActionPerformed
    {
        None,

        ConfirmPurchase,

        DeleteCard,

        DeleteCardBackground,

        AddCard,

        NavigateToAddCard
    }
}
