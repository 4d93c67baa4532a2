/*
 * Names of two download-size properties; the lower-case member names match their serialized
 * strings exactly.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "SciPropertyName")]
    public enum SciPropertyName
    {
        [EnumMember(Value = "downloadSize")]
        downloadSize,

        [EnumMember(Value = "downloadSizeFormatted")]
        downloadSizeFormatted,
    }
}
