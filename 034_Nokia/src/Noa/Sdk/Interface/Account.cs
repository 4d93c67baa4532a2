/*
 * Represents a signed-in account as flat properties over three holder objects, for tokens, user
 * information and profile, and converts it to and from one separator-joined string. Token,
 * SecondaryToken, TokenExpiry and TimeToLive pick OAuth 1.0 or 2.0 storage from
 * ClientConfig.TokenType on every access, so that setting must be in place before those
 * properties, Serialise or Deserialise are used. Serialise writes 22 fields in a fixed order.
 * Deserialise reads the same positions and accepts any string of at least 14 fields, filling
 * defaults for the groups a shorter string lacks.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.Interface;


namespace Nokia.Noa.Sdk.Interface
{
    internal partial class Account:IAccount
    {
        /// <summary>
        /// Field separator for Serialise and Deserialise. Splitting relies on no stored value
        /// containing this sequence, since one that did would shift every later field.
        /// </summary>
        private const string CredSep = "__:<->:__";
        /// <summary>
        /// Field-count thresholds: with 18 or more fields, first and last name, country and
        /// language are present. With 20 or more, both OAuth tokens are added at indices 18 and 19.
        /// With 21 or more, the signed-in user name is added, and a 22nd field holds the account
        /// type.
        /// </summary>
        private const int NumberOfFieldsIfPersonalDetailsAvailable = 18;
        private const int NumberOfFieldsIfExchangeTokensAvailable = 20;
        private const int NumberOfFieldsIfSignedInUserNameIsAvailable = 21;
        internal TokenInformation TokenInfo{ get; set; }
        internal UserInformation UserInfo { get; set; }
        internal ProfileInformation ProfileInfo { get; set; }

        /// <summary>
        /// Missing holders are replaced with new empty ones, and a missing TermsInfo with new
        /// TermsInformation(false), so the wrapper properties below can dereference them without
        /// null checks.
        /// </summary>
        internal Account(TokenInformation tokenInfo = null, UserInformation userInfo = null, ProfileInformation profileInfo = null)
        {
            TokenInfo = tokenInfo == null ? new TokenInformation() : tokenInfo;
            UserInfo = userInfo == null ? new UserInformation() : userInfo;
            if (UserInfo.TermsInfo == null)
            {
                UserInfo.TermsInfo = new TermsInformation(false);
            }
            ProfileInfo = profileInfo == null ? new ProfileInformation() : profileInfo;
        }

        internal string Oauth10Token
        {
            get { return TokenInfo.OAuth10Token; }
            set { TokenInfo.OAuth10Token = value; }
        }
        internal string Oauth20Token
        {
            get { return TokenInfo.OAuth20Token; }
            set { TokenInfo.OAuth20Token = value; }
        }
        internal string OAuth20RefreshToken
        {
            get { return TokenInfo.OAuth20RefreshToken; }
            set { TokenInfo.OAuth20RefreshToken = value; }
        }

        internal string TokenSecret
        {
            get { return TokenInfo.OAuth10TokenSecret; }
            set
            {
                TokenInfo.OAuth10TokenSecret = value;

            }
        }
       

        /// <summary>
        /// The getter throws InvalidOperationException for any token type other than OAUTH10 or
        /// OAUTH20, while the setter stores nothing in that case.
        /// </summary>
        internal int TimeToLive
        {
            get 
            {
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    return TokenInfo.OAuth10TimeToLive;
                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    return TokenInfo.OAuth20TimeToLive;
                }
                else
                {
                    throw new InvalidOperationException("Token type is Invalid");
                }
            }
            set {
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    TokenInfo.OAuth10TimeToLive = value;
                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    TokenInfo.OAuth20TimeToLive = value;
                }
            }
        }

        internal DateTime LastSignInTimestamp
        {
            get
            {
                return UserInfo.LastSignInTimestamp;
            }
            set
            {
                UserInfo.LastSignInTimestamp = value;
            }
        
        }

        internal bool HasAcceptedTos
        {
            get
            {
                return UserInfo.TermsInfo.HasAcceptedTos;
            }
            set
            {
                UserInfo.TermsInfo.HasAcceptedTos = value;
            }
        }

        internal bool HasAcceptedServiceSpecificTos
        {
            get
            {
                return UserInfo.TermsInfo.HasAcceptedServiceSpecificTos;
            }
            set
            {
                UserInfo.TermsInfo.HasAcceptedServiceSpecificTos = value;
            }
        }

        internal bool HasAcceptedPrivacyPolicy
        {
            get
            {
                return UserInfo.TermsInfo.HasAcceptedPrivacyPolicy;
            }
            set
            {
                UserInfo.TermsInfo.HasAcceptedPrivacyPolicy = value;
            }
        }

        internal NoAType AccountType
        {
            get
            {
                return UserInfo.AccountType;
            }
            set
            {
                UserInfo.AccountType = value;
            }
        }

        /// <summary>
        /// Each read logs an api_tok event through NacLogger, tagged with the token type, before
        /// returning the token, so every Serialise call, which reads Token, logs one too.
        /// </summary>
        public string Token
        {
            get
            {
                var props = new Dictionary<string, string>();
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    props.Add("api_tok_tokentype", "oauth1");
                    NacLogger.Log("api_tok", props);
                    return Oauth10Token;
                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    props.Add("api_tok_tokentype", "oauth2");
                    NacLogger.Log("api_tok", props);
                    return Oauth20Token;
                }
                else
                {
                    throw new InvalidOperationException("Token type is Invalid");
                }
            }
            internal set
            {
                // Like TokenExpiry, the configured token type decides which token is written.
                if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    Oauth20Token = value;
                }
                else
                {
                    Oauth10Token = value;
                }
            }
        }

        /// <summary>
        /// Returns the token of the other type: under OAUTH10 it gives Oauth20Token and tags the
        /// log oauth2, and under OAUTH20 it does the reverse.
        /// </summary>
        public string SecondaryToken
        {
            get
            {
                var props = new Dictionary<string, string>();
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    props.Add("api_tok_tokentype", "oauth2");
                    NacLogger.Log("api_tok", props);
                    return Oauth20Token;
                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    props.Add("api_tok_tokentype", "oauth1");
                    NacLogger.Log("api_tok", props);
                    return Oauth10Token;
                }
                else
                {
                    throw new InvalidOperationException("Token type is Invalid");
                }
            }
        }

        /// <summary>
        /// Same selection rule as TimeToLive: reads throw for an unrecognised token type, and
        /// writes for one are dropped.
        /// </summary>
        public DateTime TokenExpiry
        {
            get
            {
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    return TokenInfo.OAuth10TokenExpiry;

                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    return TokenInfo.OAuth20TokenExpiry;
                }
                else
                {
                    throw new InvalidOperationException("Token type is Invalid");
                }
            }
      
            internal set 
            {                 
                if (ClientConfig.TokenType == TokenType.OAUTH10)
                {
                    TokenInfo.OAuth10TokenExpiry = value;
                }
                else if (ClientConfig.TokenType == TokenType.OAUTH20)
                {
                    TokenInfo.OAuth20TokenExpiry = value;
                }
            }
        }


        /// <summary>
        /// The public properties from here on expose UserInfo and ProfileInfo fields through
        /// internal setters, so outside callers can read them but only SDK code can change them.
        /// </summary>
        public string UserName
        {
            get
            {
                return UserInfo.UserName;
            }

            internal set
            {
                UserInfo.UserName = value;
            }
        }

        public string AccountId
        {
            get
            {
                    return UserInfo.AccountId;
            }

            internal set
            {
                UserInfo.AccountId = value;
            }
        }
        public string MobilePhoneNumber
        {
            get
            {
                return UserInfo.MobilePhoneNumber;
            }

            internal set
            {
                UserInfo.MobilePhoneNumber = value;
            }
        }
        public string EmailAddress
        {
            get 
            { 
                return UserInfo.EmailAddress; 
            }
            internal set 
            { 
                UserInfo.EmailAddress = value; 
            }
        }

        public string SignedInUserName
        {
            get
            {
                return UserInfo.SignedInUserName;
            }

            internal set
            {
                UserInfo.SignedInUserName = value;
            }
        }

        public string EmailVerified
        {
            get
            {
                return UserInfo.EmailVerified;
            }

            internal set
            {
                UserInfo.EmailVerified = value;
            }
        }
        public string MobileVerified
        {
            get
            {
                return UserInfo.MobileVerified;
            }

            internal set
            {
                UserInfo.MobileVerified = value;
            }
        }
        public string FirstName
        {
            get
            {
                return ProfileInfo.FirstName;
            }
            internal set
            {
                ProfileInfo.FirstName = value;
            }
        }
        public string LastName
        {
            get
            {
                return ProfileInfo.LastName;
            }
            internal set
            {
                ProfileInfo.LastName = value;
            }
        }
        public string Country
        {
            get
            {
                return ProfileInfo.Country;
            }
            internal set
            {
                ProfileInfo.Country = value;
            }
        }
        public string Language
        {
            get
            {
                return ProfileInfo.Language;
            }
            internal set
            {
                ProfileInfo.Language = value;
            }
        }

        /// <summary>
        /// Rebuilds an Account from Serialise output. Any failure is caught, reported through
        /// NoaUtility.SendSystemErrorNacEvent and turned into a null return, so callers must check
        /// for null. Failures include null data, fewer than 14 fields, a non-numeric tick count,
        /// and an unparsable bool or enum name.
        /// </summary>
        internal static Account Deserialise(string data)
        {
            Account account;
            try
            {
                string[] serialisedData = data.Split(new string[] {CredSep}, StringSplitOptions.None);
                // Properties are assigned in the listed order after the parameterless constructor
                // has created empty holders and TermsInfo, so the Has* setters have a target.
                // TokenExpiry and TimeToLive go into the slots of the currently configured token
                // type, and tick counts are read back as UTC. Field 0 only fills Oauth10Token for
                // now: the length checks below either replace both tokens with fields 18 and 19 or
                // clear them.
                account = new Account
                          {
                              Oauth10Token = serialisedData[0],
                              TokenExpiry = new DateTime(Convert.ToInt64(serialisedData[1]), DateTimeKind.Utc),
                              TokenSecret = serialisedData[2],
                              TimeToLive = Int32.Parse(serialisedData[3]),
                              UserName = serialisedData[4],
                              AccountId = serialisedData[5],
                              MobilePhoneNumber = serialisedData[6],
                              EmailAddress = serialisedData[7],
                              MobileVerified = serialisedData[8],
                              LastSignInTimestamp = new DateTime(Convert.ToInt64(serialisedData[9]), DateTimeKind.Utc),
                              HasAcceptedTos = Boolean.Parse(serialisedData[10].ToLower()),
                              HasAcceptedPrivacyPolicy = Boolean.Parse(serialisedData[11].ToLower()),
                              HasAcceptedServiceSpecificTos = Boolean.Parse(serialisedData[12].ToLower()),
                              EmailVerified = serialisedData[13]
                          };
                // A string of 14 to 17 fields ends before the personal details, which then become
                // empty strings rather than null.
                if (serialisedData.Length >= NumberOfFieldsIfPersonalDetailsAvailable)
                {
                    account.FirstName = serialisedData[14];
                    account.LastName = serialisedData[15];
                    account.Country = serialisedData[16];
                    account.Language = serialisedData[17];
                }
                else
                {
                    account.FirstName = account.LastName = account.Country = account.Language = string.Empty;
                }
                // A string of 20 or more fields supplies both tokens explicitly, overwriting the
                // field-0 value set above.
                if (serialisedData.Length >= NumberOfFieldsIfExchangeTokensAvailable)
                {
                    account.Oauth10Token = serialisedData[18];
                    account.Oauth20Token = serialisedData[19];
                }
                else
                {
                    //Signin using Oauth1.0 the Oauth2.0 token will be "" as secondary token cannot be generated unless sign in is done using OAuth2.0
                    account.Oauth20Token = account.Oauth10Token = string.Empty;
                }
                // Field 21 is optional even here: with exactly 21 fields, or with fewer,
                // AccountType falls back to NoAType.Normal. Enum.Parse is called case-sensitively,
                // so the text must match the enum name that Serialise wrote.
                if (serialisedData.Length >= NumberOfFieldsIfSignedInUserNameIsAvailable)
                {
                    account.SignedInUserName = serialisedData[20];
                    account.AccountType = serialisedData.Length > NumberOfFieldsIfSignedInUserNameIsAvailable
                        ? (NoAType)Enum.Parse(typeof(NoAType), serialisedData[21], false)
                        : NoAType.Normal;
                }
                else
                {
                    account.SignedInUserName = string.Empty;
                    account.AccountType = NoAType.Normal;
                }
            }
            catch (Exception e)
            {
                // The partly filled account is dropped so that no half-built object reaches the
                // caller.
                account = null;
                NoaUtility.SendSystemErrorNacEvent(e);

            }
            return account;
        }

        /// <summary>
        /// Joins the 22 fields in the order Deserialise reads them, so the two methods must change
        /// together. Null strings concatenate as empty, dates are written as UTC tick counts, bools
        /// as True or False, and AccountType as its enum name. Because it reads Token and
        /// TokenExpiry, it throws InvalidOperationException for an unrecognised token type.
        /// </summary>
        internal string Serialise()
        {
            string serialisedAccount;
            // Field 0 is Token, the configured type's token, while fields 18 and 19 hold both
            // tokens again, and Deserialise takes its tokens from those two when present. Example:
            // an account whose LastName is null produces an empty field that splits back to an
            // empty string, not null.
            serialisedAccount = Token + CredSep +
                TokenExpiry.ToUniversalTime().Ticks + CredSep +
                TokenSecret + CredSep +
                TimeToLive + CredSep +
                UserName + CredSep +
                AccountId + CredSep +
                MobilePhoneNumber + CredSep +
                EmailAddress + CredSep +
                MobileVerified + CredSep +
                LastSignInTimestamp.ToUniversalTime().Ticks + CredSep +
                HasAcceptedTos + CredSep +
                HasAcceptedPrivacyPolicy + CredSep +
                HasAcceptedServiceSpecificTos + CredSep +
                EmailVerified + CredSep +
                FirstName + CredSep +
                LastName + CredSep +
                Country + CredSep +
                Language + CredSep +
                Oauth10Token + CredSep +
                Oauth20Token + CredSep +
                SignedInUserName + CredSep +
                AccountType;
            return serialisedAccount;
        }
    }
}
