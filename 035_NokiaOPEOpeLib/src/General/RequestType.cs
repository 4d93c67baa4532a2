/*
 * Kinds of request sent to the service, covering card handling, purchase steps, history, payment
 * status and delivery notification, each sent as its EnumMember string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "RequestType")]
    public enum RequestType
    {
        /// <summary>
        /// AddCard has the value zero, so a RequestType field that is never assigned reads as
        /// AddCard.
        /// </summary>
        [EnumMember(Value = "AddCard")]
        AddCard,

        [EnumMember(Value = "CardContext")]
        CardContext,

        [EnumMember(Value = "DeleteCard")]
        DeleteCard,

        [EnumMember(Value = "PurchaseInformation")]
        PurchaseInformation,

        [EnumMember(Value = "PurchaseAuthorization")]
        PurchaseAuthorization,

        [EnumMember(Value = "PurchaseCancel")]
        PurchaseCancel,

        [EnumMember(Value = "PurchaseHistory")]
        PurchaseHistory,

        [EnumMember(Value = "PaymentStatus")]
        PaymentStatus,

        [EnumMember(Value = "SendDeliveryNotification")]
        SendDeliveryNotification,

        [EnumMember(Value = "Purchase")]
        Purchase,
    }
}
