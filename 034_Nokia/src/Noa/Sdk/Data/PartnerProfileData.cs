/*
 * Carries a partner user's profile, filled by DataContractSerializer from a partnerUserProfile
 * element. It also turns the profile into and back from a six-field string joined by
 * Constants.CredSep, which PartnerAuthenticationResponseData embeds when it persists itself. The
 * Email setter decodes punycode on every assignment, so both the serializer and Deserialise store
 * the decoded form. The properties are internal, which data contracts allow.
 */
namespace Nokia.Noa.Sdk.Data
{
    using System;
    using System.Runtime.Serialization;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Utilities.Storage;

    /// <summary>
    /// Encapsulates the Partner profile Data
    /// </summary>
    [DataContract(Name = "partnerUserProfile", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    internal class PartnerProfileData
    {
        /// <summary>
        /// String private variable to store Email.
        /// </summary>
        private string _email;

        /// <summary>
        /// String private variable to store PartnerId.
        /// </summary>
        private string partnerId;

        /// <summary>
        /// String private variable to store FirstName.
        /// </summary>
        private string firstName;

        /// <summary>
        /// String private variable to store LastName.
        /// </summary>
        private string lastName;

        /// <summary>
        /// String private variable to store Gender.
        /// </summary>
        private string gender;

        /// <summary>
        /// String private variable to store Language.
        /// </summary>
        private string language;

        /// <summary>
        /// Gets or sets PartnerId.
        /// </summary>
        [DataMember(Name = "id", Order = 1)]
        internal string PartnerId
        {
            get
            {
                // PartnerId is bound to the "id" element.
                return this.partnerId;
            }

            set
            {
                this.partnerId = value;
            }
        }

        /// <summary>
        /// Gets or sets Email.
        /// </summary>
        [DataMember(Name = "email", Order = 2)]
        internal string Email
        {
            get
            {
                return this._email;
            }

            set
            {
                // Every assignment, including the one in Deserialise, passes through punycode
                // decoding. Serialise writes the decoded form.
                this._email = Punycode.ConvertPunycode(value, PunyCodeConverter.Decode);
            }
        }

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        [DataMember(Name = "first_name", Order = 3)]
        internal string FirstName
        {
            get
            {
                return this.firstName;
            }

            set
            {
                this.firstName = value;
            }
        }

        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        [DataMember(Name = "last_name", Order = 4)]
        internal string LastName
        {
            get
            {
                return this.lastName;
            }

            set
            {
                this.lastName = value;
            }
        }

        /// <summary>
        /// Gets or sets Gender.
        /// </summary>
        [DataMember(Name = "gender", Order = 5)]
        internal string Gender
        {
            get
            {
                return this.gender;
            }

            set
            {
                this.gender = value;
            }
        }

        /// <summary>
        /// Gets or sets Language.
        /// </summary>
        [DataMember(Name = "language", Order = 6)]
        internal string Language
        {
            get
            {
                return this.language;
            }

            set
            {
                this.language = value;
            }
        }

        /// <summary>
        /// String serialise method
        /// </summary>
        /// <returns>PartnerProfileData serialised string</returns>
        internal string Serialise()
        {
            // Null fields concatenate as empty strings, so the output always has six fields and
            // five separators. Example: "p1", "a@b", "Ann", "Lee", "f", "en" joined by
            // Constants.CredSep. A field that contains the separator adds extra fields, and
            // Deserialise then rejects the result.
            return this.PartnerId + Constants.CredSep + 
                   this.Email + Constants.CredSep + 
                   this.FirstName + Constants.CredSep + 
                   this.LastName + Constants.CredSep + 
                   this.Gender + Constants.CredSep + 
                   this.Language;
        }

        /// <summary>
        /// Deserialized data into PartnerProfileData
        /// </summary>
        /// <param name="data">Serialised data</param>
        /// <returns>PartnerProfileData</returns>
        internal static PartnerProfileData Deserialise(string data)
        {
            var attrs = data.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);
            // Exactly six parts are required; any other count returns null. Empty fields come back
            // as empty strings, not null.
            if (attrs.Length == 6)
            {
                return new PartnerProfileData
                {
                    PartnerId = attrs[0],
                    Email = attrs[1],
                    FirstName = attrs[2],
                    LastName = attrs[3],
                    Gender = attrs[4],
                    Language = attrs[5],
                };
            }

            return null;
        }
    }
}
