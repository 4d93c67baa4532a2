/*
 * When an item is shown: before the first purchase, before every purchase, or on user opt-in;
 * serialized by EnumMember string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "ShowTime")]
    public enum ShowTime
    {
        [EnumMember(Value = "BeforeFirstPurchase")]
        BeforeFirstPurchase,

        [EnumMember(Value = "BeforeEveryPurchase")]
        BeforeEveryPurchase,

        [EnumMember(Value = "UserOptIn")]
        UserOptIn,
    }
}
