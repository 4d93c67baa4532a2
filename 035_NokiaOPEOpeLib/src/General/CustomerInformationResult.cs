/*
 * Result of a customer information check, exchanged by member name in the opeui data contract; OK
 * is value 0 and the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the CustomerInformationResult enum
    /// </summary>
    [DataContract(Name = "CustomerInformationResult", Namespace = "http://www.nokia.com/opeui/")]
    public enum CustomerInformationResult { 
        
        [EnumMember] 
        OK,
        
        [EnumMember] 
        InvalidCustomerInformation
    }
}
