/*
 * Two-state email result, OK or Invalid, exchanged by member name in the opeui data contract, with
 * OK as the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the EmailResult enum
    /// </summary>
    [DataContract(Name = "EmailResult", Namespace = "http://www.nokia.com/opeui/")]
    public enum EmailResult { 
        
        [EnumMember] 
        OK,
        
        [EnumMember] 
        Invalid
    }
}
