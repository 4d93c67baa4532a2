/*
 * Two filter kinds, Range and List, exchanged by member name in the opeui data contract; Range is
 * value 0 and the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the FilterType enum
    /// </summary>
    [DataContract(Name = "FilterType", Namespace = "http://www.nokia.com/opeui/")]
    public enum FilterType { 
        
        [EnumMember] 
        Range,
        
        [EnumMember] 
        List
    }
}
