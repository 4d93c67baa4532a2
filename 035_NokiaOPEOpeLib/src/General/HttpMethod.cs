/*
 * HTTP verbs exchanged by member name in the opeui data contract; POST, not GET, is value 0 and
 * the default, and the names use HTTP's uppercase spelling.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the HttpMethod enum
    /// </summary>
    [DataContract(Name = "HttpMethod", Namespace = "http://www.nokia.com/opeui/")]
    public enum HttpMethod { 
        
        [EnumMember] 
        POST,
        
        [EnumMember] 
        GET,
        
        [EnumMember] 
        PUT,
        
        [EnumMember] 
        DELETE
    }
}
