/*
 * Three email categories exchanged by member name in the opeui data contract; Billing is value 0,
 * so an unset field reads as Billing.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the EmailType enum
    /// </summary>
    [DataContract(Name = "EmailType", Namespace = "http://www.nokia.com/opeui/")]
    public enum EmailType { 
        
        [EnumMember] 
        Billing,
        
        [EnumMember] 
        General,
        
        [EnumMember] 
        Notification
    }
}
