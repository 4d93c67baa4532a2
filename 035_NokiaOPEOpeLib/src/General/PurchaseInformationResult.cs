/*
 * Result codes for a purchase information request; each member is sent as its EnumMember string,
 * so changing a Value breaks agreement with the other side.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "PurchaseInformationResult")]
    public enum PurchaseInformationResult
    {
        /// <summary>
        /// OK is the zero value and so the default of an unassigned field.
        /// </summary>
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "InvalidProductId")]
        InvalidProductId,

        [EnumMember(Value = "UnknownService")]
        UnknownService,

        [EnumMember(Value = "CustomerInformationFailed")]
        CustomerInformationFailed,

        [EnumMember(Value = "PaymentFailed")]
        PaymentFailed,

        [EnumMember(Value = "NoPaymentMethods")]
        NoPaymentMethods,

        [EnumMember(Value = "PurchaseSessionFailed")]
        PurchaseSessionFailed,
    }
}
