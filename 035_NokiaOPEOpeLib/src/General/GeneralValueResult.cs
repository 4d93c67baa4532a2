/*
 * Result of a general value check, exchanged by name in the opeui data contract: OK, or a failure
 * for either length or content, with OK as the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the GeneralValueResult enum
    /// </summary>
    [DataContract(Name = "GeneralValueResult", Namespace = "http://www.nokia.com/opeui/")]
    public enum GeneralValueResult { 
        
        [EnumMember] 
        OK,
        
        [EnumMember] 
        InvalidLength,
        
        [EnumMember] 
        InvalidContent
    }
}
