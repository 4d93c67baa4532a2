/*
 * Three delivery states exchanged by name through the opeui data contract; DeliveryStarted is
 * value 0, so an unset field reads as started, not DeliveryNotStarted.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the DeliveryStatus enum
    /// </summary>
    [DataContract(Name = "DeliveryStatus", Namespace = "http://www.nokia.com/opeui/")]
    public enum DeliveryStatus { 
        
        [EnumMember] 
        DeliveryStarted,
        
        [EnumMember] 
        DeliveryDone,
        
        [EnumMember] 
        DeliveryNotStarted
    }
}
