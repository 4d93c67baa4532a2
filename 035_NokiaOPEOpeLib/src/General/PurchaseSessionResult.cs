/*
 * Status of a purchase session, either OK or Expired; OK is the zero default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "PurchaseSessionResult")]
    public enum PurchaseSessionResult
    {
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "Expired")]
        Expired,
    }
}
