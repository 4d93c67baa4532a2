/*
 * Holds the reply to an external sign-in token request, bound by DataContract. It can be persisted
 * as a four-part string joined by its own ",<>," separator: token key, lowercase account-exists
 * flag, the account's serialised form and the partner profile's serialised form.
 * NokiaAccountProfile lazily builds an Account from TokenInfo and UserInfo, so Serialise relies on
 * that getter rather than on a stored value.
 */
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Utilities.Storage;

    /// <summary>
    /// PartnerAuthenticationResponseData details.
    /// </summary>
    [DataContract(Name = "externalSignInTokenCreationResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    internal class PartnerAuthenticationResponseData
    {
        /// <summary>
        /// Serializing and de-serializing delimeter
        /// </summary>
        private const string CredSep = ",<>,";

        /// <summary>
        /// Instance of the Account class.
        /// </summary>
        private Account _account = null;

        /// <summary>
        /// Backing store for User TokenInformation.
        /// </summary>
        private TokenInformation tokenInfo;

        /// <summary>
        /// UserInformation object.
        /// </summary>
        private UserInformation userInfo;

        /// <summary>
        /// TermsInfo object.
        /// </summary>
        private TermsInfo _termsInfo;

        /// <summary>
        /// Backing store for User NokiaAccountExists.
        /// </summary>
        private bool nokiaAccountExists;

        /// <summary>
        /// Backing store for User ParnerProfileData.
        /// </summary>
        private PartnerProfileData partnerProfile;

        /// <summary>
        /// Backing store for the external token key.
        /// </summary>
        private string externalTokenKey;

        /// <summary>
        /// Gets or sets the user's tokenInfo.
        /// </summary>
        [DataMember(Name = "accessTokenInfo", Order = 1)]
        internal TokenInformation TokenInfo
        {
            get { return this.tokenInfo; }
            set { this.tokenInfo = value; }
        }

        /// <summary>
        /// Gets or sets the user's userInfo.
        /// </summary>
        [DataMember(Name = "userInfo", Order = 2)]
        internal UserInformation UserInfo
        {
            get { return this.userInfo; }
            set { this.userInfo = value; }
        }

        /// <summary>
        /// Gets or sets the termsInfo
        /// </summary>
        [DataMember(Name = "termsInfo", Order = 3)]
        internal TermsInfo TermsInfo
        {
            get
            {
                return this._termsInfo;
            }

            // Setting TermsInfo also copies it into UserInfo when UserInfo exists. userInfo has
            // DataMember order 2 and termsInfo order 3, so during deserialization UserInfo is
            // normally set first. If UserInfo is assigned later, the terms are not copied.
            set
            {
                this._termsInfo = value;
                if (this.UserInfo != null)
                {
                    this.UserInfo.TermsInfo = this._termsInfo;
                }
            }
        }

        /// <summary>
        /// Gets or sets the user's nokiaAccountExists.
        /// </summary>
        [DataMember(Name = "nokiaAccountExists", Order = 4)]
        internal bool NokiaAccountExists
        {
            get { return this.nokiaAccountExists; }
            set { this.nokiaAccountExists = value; }
        }

        /// <summary>
        /// Gets or sets the user's partnerProfile.
        /// </summary>
        [DataMember(Name = "partnerUserProfile", Order = 5)]
        internal PartnerProfileData PartnerProfile
        {
            get { return this.partnerProfile; }
            set { this.partnerProfile = value; }
        }

        /// <summary>
        /// Gets or sets the external token key required by second authentication signin.
        /// </summary>
        [DataMember(Name = "externalTokenKey", Order = 6)]
        internal string ExternalTokenKey
        {
            get { return this.externalTokenKey; }
            set { this.externalTokenKey = value; }
        }

        /// <summary>
        /// Gets the Nokia account user.
        /// </summary>
        internal Account NokiaAccountProfile
        {
            get
            {
                // Assigning null does not stick: the next read builds a new Account from the
                // current TokenInfo and UserInfo. After DeSerialise those are both null.
                if (this._account == null)
                {
                    this._account = new Account(this.TokenInfo, this.UserInfo, null);
                }

                return this._account;
            }

            set
            {
                this._account = value;
            }
        }

        /// <summary>
        /// String Serialisation of External SignIn Token Creation Response Data
        /// </summary>
        /// <returns>PartnerAuthenticationResponseData Serialisation</returns>
        internal string Serialise()
        {
            // The flag is written in lowercase, for example
            // "key,<>,true,<>,<account>,<>,<profile>". A null PartnerProfile leaves the fourth
            // part empty.
            var response = this.ExternalTokenKey + CredSep +
                           this.NokiaAccountExists.ToString().ToLower() + CredSep;

            if (this.NokiaAccountProfile != null)
            {
                response += this.NokiaAccountProfile.Serialise();
            }

            // The separator before the profile is always written, so an empty profile still gives
            // four parts.
            response += CredSep;

            if (this.PartnerProfile != null)
            {
                response +=  this.PartnerProfile.Serialise();
            }

            return response;
        }

        /// <summary>
        /// DeSerialisation of string to return PartnerAuthenticationResponseData
        /// </summary>
        /// <param name="data">serialised string</param>
        /// <returns>PartnerAuthenticationResponseData</returns>
        internal static PartnerAuthenticationResponseData DeSerialise(string data)
        {
            var attrs = data.Split(new string[] { CredSep }, StringSplitOptions.None);

            // Exactly four parts are required, and any other count returns null. An empty part 2
            // or 3 maps to null, and bool.Parse throws on an invalid flag. TokenInfo, UserInfo and
            // TermsInfo are not restored.
            if (attrs.Length == 4)
            {
                return new PartnerAuthenticationResponseData
                {
                    NokiaAccountProfile = string.IsNullOrEmpty(attrs[2]) ? null : Account.Deserialise(attrs[2]),
                    PartnerProfile = string.IsNullOrEmpty(attrs[3]) ? null : PartnerProfileData.Deserialise(attrs[3]),
                    NokiaAccountExists = bool.Parse(attrs[1].ToLower()),
                    ExternalTokenKey = attrs[0]
                };
            }

            return null;
        }
    }
}
