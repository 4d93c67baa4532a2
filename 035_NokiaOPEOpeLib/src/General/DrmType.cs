/*
 * Two DRM kinds exchanged by member name in the opeui data contract; the first member is value 0
 * and so the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the DrmType enum
    /// </summary>
    [DataContract(Name = "DrmType", Namespace = "http://www.nokia.com/opeui/")]
    public enum DrmType { 
        
        [EnumMember] 
        NokiaDrm,
        
        [EnumMember] 
        OtherDrm
    }
}
