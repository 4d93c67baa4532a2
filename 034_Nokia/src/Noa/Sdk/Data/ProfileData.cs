using System;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// This class is used to pass data back and forth during the process 
    /// of creation/modification of profile
    /// </summary>
    internal class ProfileData
    {
        /// <summary>
        /// User name
        /// </summary>
        internal string UserName { get; set; }
        /// <summary>
        /// Mobile Phone Number
        /// </summary>
        internal string MobilePhoneNumber { get; set; }
        /// <summary>
        /// User's email address
        /// </summary>
        internal string EmailAddress { get; set; }
        /// <summary>
        /// Security Questions used for password retrieval
        /// </summary>
        internal string SecurityQuestion { get; set; }
        /// <summary>
        /// Security Answer corresponding to the security question
        /// </summary>
        internal string SecurityAnswer { get; set; }
        /// <summary>
        /// Language that user is currently selected in phone
        /// </summary>
        internal string Language { get; set; }
        /// <summary>
        /// Region of the user, used to decide on whether this is 
        /// roaming or same region
        /// </summary>
        internal string Country { get; set; }
        /// <summary>
        /// Date of birth in Year, Month, Date format
        /// </summary>
        internal DateTime DateofBirth { get; set; }
        /// <summary>
        /// First Name of the end user
        /// </summary>
        internal string FirstName { get; set; }
        /// <summary>
        /// Last Name of the end user
        /// </summary>
        internal string LastName { get; set; }
        /// <summary>
        /// Gender information of the end user
        /// </summary>
        internal Gender Gender { get; set; }
    }
}
