using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The account members the Windows (WinRT) build uses. The Windows store keeps the session as the JSON of
    /// this data contract (NoaSerializable): token, user and profile information, the OAuth 2.0 tokens, the
    /// terms state and the signed-in name.
    /// </summary>
    [DataContract(Name = "account", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    internal partial class Account
    {
        /// <summary>An empty account (what the store reads stored fields into).</summary>
        public Account()
            : this(null, null, null)
        {
        }

        /// <summary>The user's profile (name, country, language...), as held by the account.</summary>
        internal ProfileInformation ProfileInfoPrivate
        {
            get { return ProfileInfo; }
            set { ProfileInfo = value; }
        }

        /// <summary>True while the profile is being fetched from the service.</summary>
        internal bool IsProfileRereivalPending { get; set; }

        /// <summary>True when the account holds an OAuth 2.0 access token that has not expired.</summary>
        internal bool IsValid()
        {
            return TokenInfo != null && !string.IsNullOrEmpty(TokenInfo.OAuth20Token)
                   && TokenInfo.OAuth20TokenExpiry.ToUniversalTime() > DateTime.UtcNow;
        }

        TokenInformation IAccount.TokenInfo
        {
            get { return TokenInfo; }
        }

        UserInformation IAccount.UserInfo
        {
            get { return UserInfo; }
        }

        /// <summary>The profile the account holds (already complete: the profile is fetched at sign-in).</summary>
        Task<ProfileInformation> IAccount.ProfileInfo
        {
            get { return Task.FromResult(ProfileInfo); }
        }

        [DataMember(Name = "tokenInfo", Order = 1)]
        private TokenInformation StoredTokenInfo
        {
            get { return TokenInfo; }
            set { TokenInfo = value ?? new TokenInformation(); }
        }

        [DataMember(Name = "userInfo", Order = 2)]
        private UserInformation StoredUserInfo
        {
            get { return UserInfo; }
            set
            {
                TermsInformation terms = UserInfo.TermsInfo;
                UserInfo = value ?? new UserInformation();
                UserInfo.TermsInfo = terms;
            }
        }

        [DataMember(Name = "profileInfo", Order = 3)]
        private ProfileInformation StoredProfileInfo
        {
            get { return ProfileInfo; }
            set { ProfileInfo = value ?? new ProfileInformation(); }
        }

        [DataMember(Name = "oauth20Token", Order = 4)]
        private string StoredOAuth20Token
        {
            get { return TokenInfo.OAuth20Token; }
            set { TokenInfo.OAuth20Token = value; }
        }

        [DataMember(Name = "oauth20RefreshToken", Order = 5)]
        private string StoredOAuth20RefreshToken
        {
            get { return TokenInfo.OAuth20RefreshToken; }
            set { TokenInfo.OAuth20RefreshToken = value; }
        }

        [DataMember(Name = "oauth20TokenExpiry", Order = 6)]
        private DateTime StoredOAuth20TokenExpiry
        {
            get { return TokenInfo.OAuth20TokenExpiry.ToUniversalTime(); }
            set { TokenInfo.OAuth20TokenExpiry = value; }
        }

        [DataMember(Name = "oauth20TimeToLive", Order = 7)]
        private int StoredOAuth20TimeToLive
        {
            get { return TokenInfo.OAuth20TimeToLive; }
            set { TokenInfo.OAuth20TimeToLive = value; }
        }

        [DataMember(Name = "termsInfo", Order = 8)]
        private TermsInformation StoredTermsInfo
        {
            get { return UserInfo.TermsInfo; }
            set { UserInfo.TermsInfo = value ?? new TermsInformation(false); }
        }

        [DataMember(Name = "signedInUserName", Order = 9)]
        private string StoredSignedInUserName
        {
            get { return UserInfo.SignedInUserName; }
            set { UserInfo.SignedInUserName = value; }
        }

        [DataMember(Name = "lastSignInTimestamp", Order = 10)]
        private DateTime StoredLastSignInTimestamp
        {
            get { return UserInfo.LastSignInTimestamp.ToUniversalTime(); }
            set { UserInfo.LastSignInTimestamp = value; }
        }

        /// <summary>A stored account is read into an empty one (the serializer runs no constructor).</summary>
        [OnDeserializing]
        private void PrepareForStoredValues(StreamingContext context)
        {
            TokenInfo = new TokenInformation();
            UserInfo = new UserInformation();
            UserInfo.TermsInfo = new TermsInformation(false);
            ProfileInfo = new ProfileInformation();
        }

        /// <summary>Reads an account stored in the older one-line format (see Deserialise).</summary>
        internal Account Deserialize(string data)
        {
            return Deserialise(data);
        }
    }
}
