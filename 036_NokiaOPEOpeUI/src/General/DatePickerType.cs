/*
 * Two picker kinds, Expiry and Start; Expiry is the default value.
 */
namespace Nokia.OPE.OpeUI.General
{
    public enum DatePickerType
    {
        Expiry,
        Start
    }
}
