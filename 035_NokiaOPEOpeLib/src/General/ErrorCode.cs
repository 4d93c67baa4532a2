/*
 * Four error kinds exchanged by member name in the opeui data contract; Expired, as value 0, is
 * what an unset field holds, not Other.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the ErrorCode enum
    /// </summary>
    [DataContract(Name = "ErrorCode", Namespace = "http://www.nokia.com/opeui/")]
    public enum ErrorCode { 
        
        [EnumMember] 
        Expired,
        
        [EnumMember] 
        Invalid,
        
        [EnumMember] 
        Required,
        
        [EnumMember] 
        Other
    }
}
