/*
 * States a refund can be reported in, serialized by EnumMember string; an unassigned field holds
 * SentForRefund, the zero value.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "RefundStatus")]
    public enum RefundStatus
    {
        [EnumMember(Value = "SentForRefund")]
        SentForRefund,

        [EnumMember(Value = "Refunded")]
        Refunded,

        [EnumMember(Value = "RefundFailed")]
        RefundFailed,

        [EnumMember(Value = "RefundRejected")]
        RefundRejected,
    }
}
