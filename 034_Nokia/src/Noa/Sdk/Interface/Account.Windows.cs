using System;
using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>The account members the Windows (WinRT) build uses.</summary>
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

        /// <summary>Reads an account stored in the older one-line format (see Deserialise).</summary>
        internal Account Deserialize(string data)
        {
            return Deserialise(data);
        }
    }
}
