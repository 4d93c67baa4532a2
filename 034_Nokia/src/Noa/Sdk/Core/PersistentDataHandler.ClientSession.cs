using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Core
{
    internal partial class PersistentDataHandler
    {
        /// <summary>
        /// The Windows Phone engine's session: the signed-in account of this process (null when
        /// nobody is signed in).
        /// </summary>
        internal class ClientSession
        {
            internal Account Account { get; set; }

            /// <summary>
            /// True when an account holds the token of the configured token type (OAuth 1.0 also
            /// needs its token secret). Expiry is checked by the engine's refresh logic, not here.
            /// </summary>
            internal bool HasValidSession()
            {
                var account = Account;
                if (account == null || account.TokenInfo == null)
                {
                    return false;
                }
                if (ClientConfig.TokenType == Nokia.Noa.Sdk.Interface.TokenType.OAUTH20)
                {
                    return !string.IsNullOrEmpty(account.TokenInfo.OAuth20Token);
                }
                return !string.IsNullOrEmpty(account.TokenInfo.OAuth10Token) && !string.IsNullOrEmpty(account.TokenInfo.OAuth10TokenSecret);
            }
        }
    }
}
