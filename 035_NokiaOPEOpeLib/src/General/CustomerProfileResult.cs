/*
 * Outcome codes for a customer profile request, exchanged by name through the opeui data contract.
 * OK, value 0, is what an unset field reads as, and the other three members name distinct
 * failures.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the CustomerProfileResult enum
    /// </summary>
    [DataContract(Name = "CustomerProfileResult", Namespace = "http://www.nokia.com/opeui/")]
    public enum CustomerProfileResult { 
        
        [EnumMember] 
        OK,
        
        [EnumMember] 
        UnknownService,
        
        [EnumMember] 
        CustomerInformationFailed,
        
        [EnumMember] 
        PurchaseSessionFailed
    }
}
