using System.Text;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Framework;
using System.Security.Cryptography;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Data.Client
{
    /// <summary>
    /// Internally used class to hold the Nokia Account credentials in Client data context.
    /// Instance of this class will be created in <see cref="ClientData"></see> context.
    /// </summary>
	[DataContract]
    internal class ClientDataNokiaAccount : DataSubordinate
    {
        string accountId = string.Empty;
        string securityKey = string.Empty;

        /// <summary>
        /// Initialize a new instance of <see cref="ClientDataNokiaAccount"/>
        /// </summary>
        /// <param name="securityKey">Security to encrypt or decrypt the persisted data</param>
        /// <param name="controller">Client data instance</param>
        public ClientDataNokiaAccount(string securityKey, ClientData controller)
            : base(controller)
        {
            // The key is held only in memory. It is not a data member, so it is never written out
            // with the ID.
            this.securityKey = securityKey;
        }
        
        /// <summary>
        /// Gets or sets Nokia Account ID
        /// </summary>
        /// <remarks>Retrieved or the set value will be as is i.e., secured or non secured</remarks>
        [IgnoreDataMember]
        public string NokiaAccountId
        {
            get
            {
                lock (ControllerLock)
                {
                    return accountId;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    accountId = value;
                }
            }
        }

        /// <summary>
        /// Secure Nokia Account ID that is of type DataMember. This is required to persist the Account ID in 
        /// secure format. The data is being encrypted or decrypted in "getting" or "setting" the value.
        /// </summary>
        [DataMember]
        public string SecureNokiaAccountId
        {
            get
            {
                string key = securityKey;
                // Key bytes are UTF-16 little-endian, two per character, so an 8-character key
                // gives 16 bytes. This must match the setter exactly, or a saved ID cannot be
                // decrypted.
                byte[] keyBytes = Encoding.Unicode.GetBytes(key);
                byte[] hashedKey;
                using (SHA1 hashAlgorithm = new SHA1Managed())
                {
                    // SHA-1 always gives 20 bytes, whatever the key length, so the encryption key
                    // has a fixed size.
                    hashedKey = hashAlgorithm.ComputeHash(keyBytes);
                }
                return CryptographicUtility.Encrypt(accountId, hashedKey);
            }
            set
            {
                string key = securityKey;
                byte[] keyBytes = Encoding.Unicode.GetBytes(key);
                byte[] hashedKey;
                using (SHA1 hashAlgorithm = new SHA1Managed())
                {
                    hashedKey = hashAlgorithm.ComputeHash(keyBytes);
                }
                // The serializer calls this setter when loading, so the plain ID is restored from
                // its encrypted form here.
                accountId = CryptographicUtility.Decrypt(value, hashedKey);
            }
        }
    }
}
