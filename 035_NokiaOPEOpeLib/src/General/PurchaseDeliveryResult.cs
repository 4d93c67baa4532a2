/*
 * Result codes for a purchase delivery request, sent through data contract serialization by the
 * string in each EnumMember attribute.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "PurchaseDeliveryResult")]
    public enum PurchaseDeliveryResult
    {
        /// <summary>
        /// OK has the value zero, so a field that is never assigned holds OK.
        /// </summary>
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "Fail")]
        Fail,

        [EnumMember(Value = "PaymentNotAuthorized")]
        PaymentNotAuthorized,

        [EnumMember(Value = "UnknownTransactionId")]
        UnknownTransactionId,

        [EnumMember(Value = "UnknownService")]
        UnknownService,

        [EnumMember(Value = "CustomerInformationFailed")]
        CustomerInformationFailed,
    }
}
