/*
 * Holds a NoA account's user details and maps the account id, user name, mobile number, email,
 * verification flags and extensions to the userInfo XML contract in that order. Email addresses
 * are punycode-decoded whenever they are set, and the account type is kept inside a nested
 * extensions element that is created on first write. TermsInfo, LastSignInTimestamp and
 * SignedInUserName have no DataMember attribute, so they are held only in memory and never
 * serialized.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data.SerializationClasses;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// Class to hold the user details of a NoA account. This class is mainly used to serialize and deserailize the
    /// user details of a NoA account
    /// </summary>
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0", Name = "userInfo")]
    public class UserInformation
    {
        private string _email;
        /// <summary>
        /// Constructor. Initialises the TemrsInformation with default view time as false
        /// </summary>
        internal UserInformation()
        {
            //set the termsInfo with default value
            TermsInfo = TermsInfo == null ? new TermsInformation(false) : TermsInfo;
        }

        [DataMember(Order = 1, Name = "accountId", IsRequired = true)]
        public string AccountId { get; internal set; }

        [DataMember(Order = 2, Name = "username", IsRequired = false)]
        internal string UserName { get; set; }

        [DataMember(Order = 3, Name = "mobile", IsRequired = false)]
        internal string MobilePhoneNumber { get; set; }

        [DataMember(Order = 4, Name = "email", IsRequired = false)]
        internal string EmailAddress
        {
            get { return _email; }
            set
            {
                // Also runs for values read from XML, so the getter and any later serialization
                // both see the decoded form.
                _email = Punycode.ConvertPunycode(value, PunyCodeConverter.Decode);
            }
        }

        [DataMember(Order = 5, Name = "mobileVerified")]
        internal string MobileVerified { get; set; }

        [DataMember(Order = 6, Name = "emailVerified")]
        internal string EmailVerified { get; set; }

        internal TermsInformation TermsInfo { get; set; }
        internal DateTime LastSignInTimestamp { get; set; }

        public String SignedInUserName { get; internal set; }

        [DataMember(Order = 7, Name = "extensions", IsRequired = false)]
        internal Extensions extensions { get; set; }

        internal NoAType AccountType
        {
            get
            {
                // An account with no extensions element counts as Normal.
                return (extensions == null ? NoAType.Normal : extensions.AccountType);
            }
            set
            {
                if (extensions == null)
                {
                    extensions = new Extensions();
                }
                extensions.AccountType = value;
            }
        }

        [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0", Name = "extensions")]
        internal class Extensions
        {
            [DataMember(Order = 1, Name = "accountType", IsRequired = false)]
            internal NoAType AccountType { get; set; }
        }
    }
}
