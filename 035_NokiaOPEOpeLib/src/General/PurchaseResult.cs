/*
 * Result codes for a full purchase request; it has the most members of the purchase result enums
 * here, and each is serialized by its EnumMember string in the shared data contract namespace.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "PurchaseResult")]
    public enum PurchaseResult
    {
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "UnknownService")]
        UnknownService,

        [EnumMember(Value = "InvalidProductId")]
        InvalidProductId,

        [EnumMember(Value = "CustomerInformationFailed")]
        CustomerInformationFailed,

        [EnumMember(Value = "PaymentFailed")]
        PaymentFailed,

        [EnumMember(Value = "PurchaseSessionFailed")]
        PurchaseSessionFailed,

        [EnumMember(Value = "NoPaymentMethods")]
        NoPaymentMethods,

        [EnumMember(Value = "MissingPaymentInstrument")]
        MissingPaymentInstrument,

        [EnumMember(Value = "DeliveryInformationFailed")]
        DeliveryInformationFailed,

        [EnumMember(Value = "PriceMismatch")]
        PriceMismatch,

        /// <summary>
        /// Integer values follow declaration order, so new members go after this one to keep the
        /// earlier numbers unchanged.
        /// </summary>
        [EnumMember(Value = "AuthenticationRequired")]
        AuthenticationRequired,
    }
}
