/*
 * Names of four flow settings, exchanged as their member-name strings in the opeui data contract;
 * SaveCardAsDefault is value 0 and the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the FlowSettingName enum
    /// </summary>
    [DataContract(Name = "FlowSettingName", Namespace = "http://www.nokia.com/opeui/")]
    public enum FlowSettingName { 
        
        [EnumMember] 
        SaveCardAsDefault,
        
        [EnumMember] 
        ShowTaxIndicatorLabel,
        
        [EnumMember] 
        BillingAddressRequired,
        
        [EnumMember] 
        BuyerAddressRequired
    }
}
