/*
 * Eighteen lower-camel-case identifiers exchanged by member name in the opeui data contract. The
 * wire strings are exactly these spellings, including the lowercase first letter.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the ErrorId enum
    /// </summary>
    [DataContract(Name = "ErrorId", Namespace = "http://www.nokia.com/opeui/")]
    public enum ErrorId { 
        
        /// <summary>
        /// city is value 0 and the default, so an ErrorId field left unset reads as city. Renaming
        /// any member, even by changing only its case, changes the string that peers must send.
        /// </summary>
        [EnumMember] 
        city,
        
        [EnumMember] 
        country,
        
        [EnumMember] 
        line1,
        
        [EnumMember] 
        line2,
        
        [EnumMember] 
        postCode,
        
        [EnumMember] 
        state,
        
        [EnumMember] 
        cardHolderName,
        
        [EnumMember] 
        cardNumber,
        
        [EnumMember] 
        csc,
        
        [EnumMember] 
        expirationMonth,
        
        [EnumMember] 
        expirationYear,
        
        [EnumMember] 
        issueNo,
        
        [EnumMember] 
        nickName,
        
        [EnumMember] 
        startMonth,
        
        [EnumMember] 
        startYear,
        
        [EnumMember] 
        type,
        
        [EnumMember] 
        taxId,
        
        [EnumMember] 
        addressId
    }
}
