/*
 * Result codes for a purchase cancel request, sent through data contract serialization, where each
 * EnumMember string matches its member name.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "PurchaseCancelResult")]
    public enum PurchaseCancelResult
    {
        /// <summary>
        /// OK is the first member, so it has the value zero and is what a field of this type holds
        /// when it is never assigned.
        /// </summary>
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "Fail")]
        Fail,

        [EnumMember(Value = "UnknownService")]
        UnknownService,

        [EnumMember(Value = "CustomerInformationFailed")]
        CustomerInformationFailed,

        [EnumMember(Value = "PurchaseSessionFailed")]
        PurchaseSessionFailed,

        [EnumMember(Value = "UnknownTransactionId")]
        UnknownTransactionId,

        [EnumMember(Value = "CancelNotAllowed")]
        CancelNotAllowed,
    }
}
