/*
 * Three image purposes exchanged by member name in the opeui data contract; MobilePreview is value
 * 0 and the default for an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the ImageType enum
    /// </summary>
    [DataContract(Name = "ImageType", Namespace = "http://www.nokia.com/opeui/")]
    public enum ImageType { 
        
        [EnumMember] 
        MobilePreview,
        
        [EnumMember] 
        DesktopPreview,
        
        [EnumMember] 
        ReceiptEmail
    }
}
