/*
 * Outcome of a device check, exchanged by name via the opeui data contract, with OK as value 0 and
 * the two Unknown members as failures.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the DeviceResult enum
    /// </summary>
    [DataContract(Name = "DeviceResult", Namespace = "http://www.nokia.com/opeui/")]
    public enum DeviceResult { 
        
        [EnumMember] 
        OK,
        
        [EnumMember] 
        UnknownModel,
        
        [EnumMember] 
        UnknownDevicePlatform
    }
}
