using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Transport-level status, separate from the per-request result codes.
    /// </summary>
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "ResponseStatus")]
    public enum ResponseStatus
    {
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "HttpConnectionError")]
        HttpConnectionError,

        [EnumMember(Value = "ServerError")]
        ServerError,

        /// <summary>
        /// A sign-on failure is kept apart from ServerError so the caller can re-authenticate.
        /// </summary>
        [EnumMember(Value = "SsoAuthError")]
        SsoAuthError,

        /// <summary>
        /// LocalizedError sits apart from Error, so a caller can tell the two cases apart.
        /// </summary>
        [EnumMember(Value = "LocalizedError")]
        LocalizedError,

        [EnumMember(Value = "Error")]
        Error,

        /// <summary>
        /// The service answered with a failed result and its own error title and text.
        /// </summary>
        [EnumMember(Value = "OpeError")]
        OpeError,

        /// <summary>
        /// The service answered with a failed result but gave no error title or text.
        /// </summary>
        [EnumMember(Value = "UnspecifiedError")]
        UnspecifiedError,
    }
}
