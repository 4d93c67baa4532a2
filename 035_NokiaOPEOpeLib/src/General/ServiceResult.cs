/*
 * Smallest result code set: OK, which is the zero default, or UnknownService, each serialized by
 * its EnumMember string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "ServiceResult")]
    public enum ServiceResult
    {
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "UnknownService")]
        UnknownService,
    }
}
