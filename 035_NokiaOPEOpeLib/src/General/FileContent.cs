/*
 * Four file content kinds exchanged by member name in the opeui data contract; Executable is value
 * 0 and the default, and the rest follow in order.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the FileContent enum
    /// </summary>
    [DataContract(Name = "FileContent", Namespace = "http://www.nokia.com/opeui/")]
    public enum FileContent { 
        
        [EnumMember] 
        Executable,
        
        [EnumMember] 
        Media,
        
        [EnumMember] 
        License,
        
        [EnumMember] 
        DownloadDescriptor
    }
}
