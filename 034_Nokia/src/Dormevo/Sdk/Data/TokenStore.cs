using System;
using System.Collections.Generic;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;

using Nokia.Dormevo.Sdk.Interface;

using Nokia.Noa.Utilities.Storage;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using IStorage = Nokia.Noa.Utilities.Storage.IStorage;


namespace Nokia.Dormevo.Sdk.Data
{
    /// <summary>
    /// Interface class for storing tokens that SDK fetches
    /// </summary>
    internal static class TokenStore
    {
        /// <summary>
        /// The store holds entries joined by ';', each written as consumer key + CredSep +
        /// TokenStoreData.Serialize(). Consumer keys and token fields must therefore contain
        /// neither ';' nor CredSep.
        /// </summary>
        private static String tokenStoreName = "sso_tokens";
        /// <summary>
        /// Holds whatever GetALiveToken or GetAValidRefreshToken returned last, including null.
        /// </summary>
        internal static TokenStoreData lastReturnedToken = null;
        /// <summary>
        /// This method is used to update the token's data corresponding to a user
        /// during login/ logout operations. This method overwrites existing data.
        /// </summary>
        /// <param name="deleteAll">boolean flag to decide if existing tokens must be deleted from store</param>
        /// <param name="consumerKey">consumer key whose entry is refreshed; the client's own key when empty</param>
        /// <param name="account">account holding the tokens; the current session's account when null</param>
        internal static ErrorData RefreshKeys(bool deleteAll = false, string consumerKey = null, Account account = null)
        {
            // This is a read-modify-write of the whole shared store. It replaces at most one entry
            // and writes every entry back. It returns null on success and ErrorData only when the
            // write fails. With deleteAll, an empty string is written, which drops the tokens of
            // every app.
            Dictionary<String, TokenStoreData> existingTokens = null;
            String tokenData = String.Empty;

            if (!deleteAll)
            { // log-in or refresh logic, fetch and update the list of tokens from store
                // get the currently super-set of keys from shared spot
                using (IStorage sstore = StorageFactory.SharedStore())
                {
                    string serializedData = sstore.Read(TokenStore.tokenStoreName, true);

                    if (!string.IsNullOrEmpty(serializedData))
                    {
                        existingTokens = DeSerializeStore(serializedData);
                    }
                    else
                    {
                        existingTokens = null;
                    }
                }

                string consumerSecret = string.Empty;
                //Fetching the consumer secrete
                if (string.IsNullOrEmpty(consumerKey))
                {
                    consumerKey = ClientConfig.ConsumerKey;
                    consumerSecret = ClientConfig.ConsumerSecret;
                }
                else
                {
                    if (existingTokens != null && existingTokens.ContainsKey(consumerKey))
                    {
                        consumerSecret = existingTokens[consumerKey].ConsumerSecret;
                    }
                }
                if (!string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(consumerSecret))
                {
                    // re-populate the concerned key( ConsumerKey (passed in key)) with up-to-date data
                    Account acc = account == null ? PersistentDataHandler.Instance.Session.Account : account;
                    // With no account, no entry is replaced, but the store is still rewritten.
                    if (acc != null)
                    {
                        // If existingTokens is null, create a new dictionary
                        if (existingTokens == null)
                        {
                            existingTokens = new Dictionary<string, TokenStoreData>();
                        }
                        else
                        {
                            // incase a old entry exists for tha consumer key. remove it
                            if (existingTokens.ContainsKey(consumerKey))
                            {
                                // This removal must come first because Dictionary.Add throws on a
                                // duplicate key.
                                existingTokens.Remove(consumerKey);
                            }
                        }

                        // Subtracting the server offset turns the expiry into device time. For
                        // example, a server expiry of 12:00 with an offset of +5 minutes compares
                        // as 11:55 against UtcNow. An expired token still gets an entry so the
                        // consumer key and secret stay stored, but with no tokens and an expiry of
                        // the write time.
                        if (acc.TokenExpiry.Subtract(NoaEngine.Instance.ServerTimeOffset).ToUniversalTime().Ticks > DateTime.UtcNow.Ticks)
                        {
                            existingTokens.Add(consumerKey, new TokenStoreData(acc.Oauth10Token, acc.TokenSecret, acc.TokenExpiry.ToUniversalTime(), acc.Oauth20Token, acc.OAuth20RefreshToken, consumerKey, consumerSecret));
                        }
                        else
                        {
                            // special scenario of LB, where the token returned comes down as invalid. 
                            existingTokens.Add(consumerKey, new TokenStoreData(null, null, DateTime.UtcNow, null, null, consumerKey, consumerSecret));
                        }
                    }
                }
            }
            else
            {
                // log-out or delete keys logic, hence no need to fetch the last set of stored tokens. simply add a blank token info on top of the old one
                tokenData = String.Empty;
            }


            if (existingTokens != null)
            {
                //Serialize the existing tokens
                foreach (string existingConsumerKey in existingTokens.Keys)
                {
                    // The first entry gets no leading separator. Entries after it are prefixed
                    // with ';'.
                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        tokenData += ";";
                    }

                    tokenData += existingConsumerKey + Constants.CredSep + existingTokens[existingConsumerKey].Serialize();
                }
            }

            InternalErrorCode iec;
            using (IStorage sstore = StorageFactory.SharedStore())
            {
                // time to write the entire set back into the file.
                iec = sstore.Write(TokenStore.tokenStoreName, tokenData, true);
                // A failed write is reported as ErrorData. The other branches only return null.
                if (iec != InternalErrorCode.E_OK)
                {
                    var err = new ErrorData();
                    err.InitializeWith(iec);
                    return err;
                }
            }

            return null;
        }

        /// <summary>
        /// This removes only one entry, the client's own when the key is null or empty. Nothing is
        /// written when the store is empty or the key is absent. The result of the write is not
        /// checked.
        /// </summary>
        internal static void ClearClientData(string consumerkey = null)
        {
            string key = string.Empty;
            if (string.IsNullOrEmpty(consumerkey))
            {
                key = ClientConfig.ConsumerKey;

            }
            else
            {
                key = consumerkey;
            }

            if (!string.IsNullOrEmpty(key))
            {
                Dictionary<String, TokenStoreData> existingTokens = GetStoreData();

                if (existingTokens != null)
                {
                    // Delete the client's entry
                    if (existingTokens.ContainsKey(key))
                    {
                        String tokenData = String.Empty;
                        existingTokens.Remove(key);
                        //Serialize the existing tokens
                        foreach (string existingConsumerKey in existingTokens.Keys)
                        {
                            if (!string.IsNullOrEmpty(tokenData))
                            {
                                tokenData += ";";
                            }

                            tokenData += existingConsumerKey + Constants.CredSep + existingTokens[existingConsumerKey].Serialize();
                        }

                        // Write Back to the file
                        using (IStorage sstore = StorageFactory.SharedStore())
                        {
                            // time to write the entire set back into the file.
                            sstore.Write(TokenStore.tokenStoreName, tokenData, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        ///  This call is used to fetch the latest available Access Token
        /// </summary>
        /// <returns>latest available Access Token</returns>
        internal static TokenStoreData GetALiveToken()
        {
            // Picks the entry whose expiry is latest and later than the server-adjusted now. It
            // returns null when no entry qualifies.
            Dictionary<String, TokenStoreData> existingTokens = null;

            using (IStorage sstore = StorageFactory.SharedStore())
            {
                string serializedData = sstore.Read(TokenStore.tokenStoreName, true);
                if (!string.IsNullOrEmpty(serializedData))
                {
                    existingTokens = DeSerializeStore(serializedData);
                }
                else
                {
                    existingTokens = null;
                }
            }

            TokenStoreData retVal = null;
            if (existingTokens != null)
            {
                try
                {
                    DateTime max = new DateTime();
                    foreach (TokenStoreData item in existingTokens.Values)
                    {
                        // On the first iteration the threshold becomes UtcNow plus the server
                        // offset. After that it only rises to the best expiry found so far.
                        if (max == new DateTime())
                        {
                            max = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;
                        }

                        if (item.OAuth10TokenExpiry > max)
                        {
                            retVal = item;
                            max = item.OAuth10TokenExpiry;
                        }
                    }
                }
                catch (Exception e)
                {
                    NoaUtility.SendSystemErrorNacEvent(e);
                }
            }

            return TokenStore.lastReturnedToken = retVal;
        }

        /// <summary>
        /// This call is used to fetch the latest available Refresh Token
        /// </summary>
        /// <returns>latest available Refresh Token</returns>
        internal static TokenStoreData GetAValidRefreshToken()
        {
            // Prefers the client's own entry if it has a refresh token. Otherwise it takes the
            // first other entry with one, in dictionary enumeration order.
            TokenStoreData retVal = null;

            Dictionary<String, TokenStoreData> existingTokens = null;

            using (IStorage sstore = StorageFactory.SharedStore())
            {
                string serializedData = sstore.Read(TokenStore.tokenStoreName, true);
                if (!string.IsNullOrEmpty(serializedData))
                {
                    existingTokens = DeSerializeStore(serializedData);
                }
                else
                {
                    existingTokens = null;
                }
            }

            if (existingTokens != null)
            {
                if (existingTokens.ContainsKey(ClientConfig.ConsumerKey))
                {
                    if (!string.IsNullOrEmpty(existingTokens[ClientConfig.ConsumerKey].OAuth20RefreshToken))
                    {
                        retVal = existingTokens[ClientConfig.ConsumerKey];
                    }
                }

                if (retVal == null)
                {
                    foreach (string key in existingTokens.Keys)
                    {
                        if (!string.IsNullOrEmpty(existingTokens[key].OAuth20RefreshToken))
                        {
                            // pick this one
                            retVal = existingTokens[key];
                            break;
                        }
                    }
                }
            }
            return TokenStore.lastReturnedToken = retVal;
        }

        /// <summary>
        /// This call is used to fetch the entire store data
        /// </summary>
        /// <returns>stored token data keyed by consumer key, or null when the store is empty</returns>
        internal static Dictionary<String, TokenStoreData> GetStoreData()
        {
            // Returns null when the store is empty. Otherwise it returns whatever DeSerializeStore
            // could parse.
            Dictionary<String, TokenStoreData> retVal = null;

            using (IStorage sstore = StorageFactory.SharedStore())
            {
                string serializedData = sstore.Read(TokenStore.tokenStoreName, true);
                if (!string.IsNullOrEmpty(serializedData))
                {
                    retVal = DeSerializeStore(serializedData);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Empty input gives null. Entries that do not split into exactly two parts, or whose token
        /// data fails to parse, are skipped. A repeated consumer key makes Add throw, and the
        /// entries parsed before it are returned.
        /// </summary>
        private static Dictionary<string, TokenStoreData> DeSerializeStore(string tokenData)
        {
            Dictionary<String, TokenStoreData> tokenDict = null;

            try
            {
                if (!string.IsNullOrEmpty(tokenData))
                {
                    tokenDict = new Dictionary<String, TokenStoreData>();
                    // pickup the CK:CS pair belonging to this combo
                    string[] keyValPair = tokenData.Split(new char[] { ';' });
                    foreach (string keyVal in keyValPair)
                    {
                        string[] holder = keyVal.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);
                        // Exactly two parts are required because the token fields are joined by
                        // KeyValSep, never by CredSep.
                        if (holder.Length == 2)
                        {
                            TokenStoreData storeData = TokenStoreData.DeSerialize(holder[1]);
                            if (storeData != null)
                            {
                                tokenDict.Add(holder[0], storeData);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                NoaUtility.SendSystemErrorNacEvent(e);
            }

            return tokenDict;
        }

    }
}
