using Nokia.Noa.Sdk.Interface;
using Windows.UI.Xaml.Controls;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// The signed-in state of the Windows (WinRT) build: the account of the signed-in user and the
    /// root grid the sign-in screens are shown in. (The Windows Phone engine keeps its session in
    /// PersistentDataHandler.Session.)
    /// </summary>
    internal static class ClientSession
    {
        internal static Account Account { get; set; }

        internal static Grid ParentGrid { get; set; }

        /// <summary>True when an account with an OAuth 2.0 access token is held.</summary>
        internal static bool HasValidSession()
        {
            var account = Account;
            return account != null && account.TokenInfo != null && !string.IsNullOrEmpty(account.TokenInfo.OAuth20Token);
        }

        /// <summary>True when the account also holds an OAuth 1.0 token and its secret.</summary>
        internal static bool HasValidOAuth10Params()
        {
            var account = Account;
            return account != null && account.TokenInfo != null
                   && !string.IsNullOrEmpty(account.TokenInfo.OAuth10Token)
                   && !string.IsNullOrEmpty(account.TokenInfo.OAuth10TokenSecret);
        }
    }
}
