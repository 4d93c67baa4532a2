using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Process-wide client settings of the Windows Phone engine, filled by INoaInterface.Initialize
    /// and cleared by Close (Empty).
    /// The account service address: where a setting names one, it replaces the address the client
    /// picked by ServerUrl (see <see cref="ServerAddress"/>): the environment variable
    /// NOA_SERVER_URL (e.g. http://127.0.0.1:8791/) or <see cref="ServiceAddressOverride"/>.
    /// </summary>
    internal static class ClientConfig
    {
        /// <summary>The environment variable that points the SDK at the account service to use.</summary>
        internal const string ServerUrlSetting = "NOA_SERVER_URL";

        private static string _serviceAddressOverride;

        internal static string ConsumerKey { get; set; }

        internal static string ConsumerSecret { get; set; }

        /// <summary>The service name given to Initialize (the spelling is the callers').</summary>
        internal static string SerivceName { get; set; }

        /// <summary>The REST base address: server address + Constants.RestUrl.</summary>
        internal static string ServerUrl { get; set; }

        internal static Dictionary<string, string> ConnectionDetail { get; set; }

        internal static Nokia.Noa.Sdk.Interface.TokenType TokenType { get; set; }

        /// <summary>Server time minus device time, learnt from server timestamps.</summary>
        internal static TimeSpan ServerTimeOffset { get; set; }

        internal static string SignOutNotificationUrl { get; set; }

        /// <summary>The realm of the OAuth header: the account service's address without a trailing slash.</summary>
        internal static string OAuthRealm
        {
            get
            {
                string server = ServerAddress("https://account.example/");
                return server.TrimEnd('/');
            }
        }

        /// <summary>
        /// The account service address set for this machine (NOA_SERVER_URL), or one set by code;
        /// null when none is set. A set value wins over the environment variable.
        /// </summary>
        internal static string ServiceAddressOverride
        {
            get
            {
                if (!string.IsNullOrEmpty(_serviceAddressOverride))
                {
                    return _serviceAddressOverride;
                }
                string setting = Environment.GetEnvironmentVariable(ServerUrlSetting);
                return string.IsNullOrEmpty(setting) ? null : setting;
            }
            set { _serviceAddressOverride = value; }
        }

        /// <summary>
        /// The server address to use for the address the client chose: the set stand-in address
        /// (with a trailing slash) when one is set, else the chosen one.
        /// </summary>
        internal static string ServerAddress(string chosenAddress)
        {
            string setting = ServiceAddressOverride;
            if (string.IsNullOrEmpty(setting))
            {
                return chosenAddress;
            }
            return setting.EndsWith("/") ? setting : setting + "/";
        }

        /// <summary>
        /// File name of this client's own account store: a hash of consumer key and service name,
        /// so two services on one phone keep separate stores.
        /// </summary>
        internal static string ApplicationStoreName
        {
            get
            {
                using (var sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((ConsumerKey ?? string.Empty) + "|" + (SerivceName ?? string.Empty)));
                    var name = new StringBuilder("noa_app_");
                    for (int i = 0; i < 8; i++)
                    {
                        name.Append(hash[i].ToString("x2"));
                    }
                    return name.ToString();
                }
            }
        }

        /// <summary>True when Initialize has supplied every value the engine needs.</summary>
        internal static bool areMandatoryFieldsValid()
        {
            return !string.IsNullOrEmpty(ConsumerKey) && !string.IsNullOrEmpty(ConsumerSecret)
                   && !string.IsNullOrEmpty(SerivceName) && !string.IsNullOrEmpty(ServerUrl);
        }

        internal static void Empty()
        {
            ConsumerKey = string.Empty;
            ConsumerSecret = string.Empty;
            SerivceName = string.Empty;
            ServerUrl = string.Empty;
            ConnectionDetail = null;
            TokenType = Nokia.Noa.Sdk.Interface.TokenType.OAUTH10;
            ServerTimeOffset = TimeSpan.Zero;
            SignOutNotificationUrl = null;
        }
    }
}
