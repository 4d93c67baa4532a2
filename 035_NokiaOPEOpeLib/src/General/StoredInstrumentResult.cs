/*
 * Result codes for a stored payment instrument request, sent by EnumMember string in the same data
 * contract namespace as the other result enums.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "StoredInstrumentResult")]
    public enum StoredInstrumentResult
    {
        /// <summary>
        /// OK is the zero value, so an unassigned field holds it.
        /// </summary>
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "MissingStoredInstrument")]
        MissingStoredInstrument,

        [EnumMember(Value = "UnknownService")]
        UnknownService,

        [EnumMember(Value = "CustomerInformationFailed")]
        CustomerInformationFailed,

        [EnumMember(Value = "PurchaseSessionFailed")]
        PurchaseSessionFailed,

        [EnumMember(Value = "NoPaymentMethods")]
        NoPaymentMethods,
    }
}
