/*
 * Supplies authorization data from the injected account: the bearer token and user id, a recovery
 * step after the service rejects a token, and an HMAC-SHA1 signature keyed with the consumer
 * secret from account settings. Both properties are set by the injection container and must be in
 * place before any method runs. The Task-returning methods finish at once with the account's
 * current values.
 */
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Music.Features.Account;
using Nokia.Music.Internal.Authorization;
using System;
using System.Text;
using System.Threading.Tasks;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.Models.Account
{
    internal sealed class AuthHeaderDataProvider : IAuthHeaderDataProvider
    {      
        /// <summary>
        /// Write-only from outside; the container sets it and only this class reads it.
        /// </summary>
        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        public string GetUserToken()
        {
            var userToken = Account.Token;
            // A null token yields an empty string, not null, so callers can build a header without
            // a null check.
            if (userToken == null)
            {
                return string.Empty;
            }

            return userToken.BearerToken;
        }

        public Task<string> GetUserTokenAsync()
        {
            return Task.FromResult(GetUserToken());
        }

        /// <summary>
        /// The service refused the user's token: the account is brought back to a state with a
        /// valid one (refreshed, or the anonymous account if the user is signed out meanwhile).
        /// </summary>
        public Task InvalidateUserTokenAsync()
        {
            return Account.ToStateAsync(AccountStateRequirement.None);
        }

        public Task<string> GetUserIdAsync()
        {
            return Task.FromResult(Account.Id);
        }

        #region Private Methods

        public string HashForTokenAuthentication(string data)
        {
            var consumerSecret = Encoding.UTF8.GetBytes(NokiaAccountSettings.ConsumerSecret);
            var unprotectedBytes = Encoding.UTF8.GetBytes(data);

            // UTF-8 bytes of the secret form the HMAC key and UTF-8 bytes of data the message; the
            // 20-byte SHA-1 digest is returned as a 28-character Base64 string.
            var hashedString = MacAlgorithmProvider.OpenAlgorithm("HMAC_SHA1");
            var hashRequest = CryptographicBuffer.CreateFromByteArray(consumerSecret);
            var key = hashedString.CreateKey(hashRequest);
            var bytesToBeHashed = CryptographicBuffer.CreateFromByteArray(unprotectedBytes);
            var signedBytes = CryptographicEngine.Sign(key, bytesToBeHashed);

            byte[] outBytes;
            CryptographicBuffer.CopyToByteArray(signedBytes, out outBytes);

            return Convert.ToBase64String(outBytes);
        }

        #endregion
    }
}
