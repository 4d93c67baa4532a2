using System;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;

namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// Plain settable data holder for the signed-in user's identity, token, territory and language.
    /// </summary>
    public sealed class AccountInfo : IAccountInfo, Platform.ICulture
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public OAuthToken Token { get; set; }

        public string Territory { get; set; }

        /// <summary>
        /// This class is populated from serialisation so we shouldn't be sending out change notifications
        /// </summary>
        event Action Platform.ICulture.UserTerritoryChanged
        {
            // Subscribing or unsubscribing throws, so code that listens to ICulture must not be
            // handed this DTO; setting Territory raises nothing.
            add { throw new NotSupportedException("Not supported by information DTO"); }
            remove { throw new NotSupportedException("Not supported by information DTO"); }
        }

        public string Language { get; set; }
    }

}
