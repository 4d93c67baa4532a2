/*
 * View mode, either Internal or External, with Internal as the zero default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "ViewMode")]
    public enum ViewMode
    {
        [EnumMember(Value = "Internal")]
        Internal,

        [EnumMember(Value = "External")]
        External,
    }
}
