/*
 * Keeps a map from consumer key to sign-out notification data (a URL and the primary token type)
 * in shared storage under one fixed entry. At sign-out it turns that map into a queue of
 * notification URLs. Every operation reads the whole map with ReadStore, changes it in memory and
 * writes the whole map back with WriteSerializedContentToStore, so the stored text is the only
 * shared state. Entries are keyed by ClientConfig.ConsumerKey, so the update methods act only on
 * the current client's entry. CreateNotificationRequestQueue joins the map with the TokenStore
 * credentials to build one URL per key.
 */
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Utilities.Storage;
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Interface;
using System.Xml.Serialization;
using Nokia.Dormevo.Sdk.Data;
using TokenType = Nokia.Noa.Sdk.Interface.TokenType;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// This will reside in the shared storage
    /// </summary>
    internal static class SignoutNotifyUrlStore
    {
        /// <summary>
        /// Name of the single shared-store entry that every read, write and delete below uses.
        /// </summary>
        private static string _signoutNotifyUrlStoreName = "SignoutNotifyUrlStore";

        internal static string FetchUrlFromStore()
        {
            Dictionary<string, SignoutNotifyUrlData> SignOutNotificationUrlMap = null;
            // Returns an empty string, never null, when the store is empty, cannot be read or has
            // no entry for the current consumer key.
            string NotificationUrl = string.Empty;

            //read persisted store and check for signoutnotify url for the current consumer key
            SignOutNotificationUrlMap = ReadStore();

            if (SignOutNotificationUrlMap != null)
            {
                if (SignOutNotificationUrlMap.ContainsKey(ClientConfig.ConsumerKey))
                {
                    NotificationUrl = SignOutNotificationUrlMap[ClientConfig.ConsumerKey].NotificationUrl;
                }
            }
            return NotificationUrl;
        }

        /// <returns>
        /// ErrorData - if there is an error in writing to the store
        /// null - if there is nothing to be done or write is success
        /// </returns>
        
        internal static ErrorData UpdateTokenTypeToStore()
        {
            Dictionary<string, SignoutNotifyUrlData> SignOutNotificationUrlMap = null;

            //read persisted store and check for signoutnotify url for the current consumer key
            SignOutNotificationUrlMap = ReadStore();

            if (SignOutNotificationUrlMap != null)
            {
                if (SignOutNotificationUrlMap.ContainsKey(ClientConfig.ConsumerKey))
                {
                    // A write happens only when the stored token type differs, so repeated calls
                    // with the same token type touch no storage.
                    if (SignOutNotificationUrlMap[ClientConfig.ConsumerKey].PrimaryTokenType != ClientConfig.TokenType)
                    {
                        //update the token type and save
                        SignOutNotificationUrlMap[ClientConfig.ConsumerKey].PrimaryTokenType = ClientConfig.TokenType;
                        ErrorData Ret = WriteSerializedContentToStore(SignOutNotificationUrlMap);
                        // Only I/O errors are reported; any other write failure is dropped, and
                        // the method returns null as if it had succeeded.
                        if (Ret != null && Ret.IsIOError())
                        {
                            return Ret;
                        }
                    }
                }
            }
            return null;
        }

        /// <returns>
        /// ErrorData - if there is an error in writing to the store
        /// null - if there is nothing to be done or write is success
        /// </returns>
        internal static ErrorData AddUrlToStore()
        {
            Dictionary<string, SignoutNotifyUrlData> SignOutNotificationUrlMap = null;

            //read persisted store to get latest
            SignOutNotificationUrlMap = ReadStore();

            // There are four outcomes for the current key. An existing entry with no URL
            // configured is removed. An existing entry with a URL is replaced by fresh data. A
            // missing entry with a URL is added. A missing entry without a URL leaves the map as
            // it is.
            if (SignOutNotificationUrlMap != null)
            {
                if (SignOutNotificationUrlMap.ContainsKey(ClientConfig.ConsumerKey))
                {
                    if (string.IsNullOrEmpty(ClientConfig.SignOutNotificationUrl))
                    {
                        //delete entry
                        SignOutNotificationUrlMap.Remove(ClientConfig.ConsumerKey);
                    }
                    else
                    {
                        //update URL
                        SignOutNotificationUrlMap[ClientConfig.ConsumerKey] = new SignoutNotifyUrlData(ClientConfig.SignOutNotificationUrl, ClientConfig.TokenType);
                    }
                }
                else
                {
                    //add entry
                    if(!string.IsNullOrEmpty(ClientConfig.SignOutNotificationUrl))
                    {
                        SignOutNotificationUrlMap.Add(ClientConfig.ConsumerKey,
                            new SignoutNotifyUrlData(ClientConfig.SignOutNotificationUrl, ClientConfig.TokenType));
                    }
                }
            }
            else
            {
                // Nothing readable was stored, or reading failed, so a fresh map is built; with no
                // URL configured it stays empty.
                SignOutNotificationUrlMap = new Dictionary<string, SignoutNotifyUrlData>();
                if (!string.IsNullOrEmpty(ClientConfig.SignOutNotificationUrl))
                {
                    SignOutNotificationUrlMap.Add(ClientConfig.ConsumerKey,
                        new SignoutNotifyUrlData(ClientConfig.SignOutNotificationUrl, ClientConfig.TokenType));
                }
            }

            // The map is written back even when it is unchanged, so the stored text is rewritten
            // on every call.
            return WriteSerializedContentToStore(SignOutNotificationUrlMap);
        }

        /// <summary>
        /// Method to write the signoutnotifyurl data to store
        /// </summary>
        /// <param name="signoutNotifyUrlMap">dictionary object that holds the data that needs to be saved</param>
        /// <returns>
        /// ErrorData - if there is an error in writing to the store
        /// null - if there is nothing to be done or the write is successful
        /// </returns>
        internal static ErrorData WriteSerializedContentToStore(Dictionary<string, SignoutNotifyUrlData> signoutNotifyUrlMap)
        {
            string SerializedContent = null;

            // For a null or empty map SerializedContent stays null, and that null is what gets
            // written.
            if (signoutNotifyUrlMap != null)
            {
                // Each entry is key, then CredSep, then data, with ";" between entries, so keys k1
                // and k2 give k1, CredSep, d1, ";", k2, CredSep, d2. Keys and serialized data must
                // not contain ";" or CredSep, or DeSerializeStore will split them wrongly.
                foreach (string Key in signoutNotifyUrlMap.Keys)
                {
                    if (!string.IsNullOrEmpty(SerializedContent))
                    {
                        SerializedContent += ";";
                    }

                    SerializedContent += Key + Constants.CredSep + signoutNotifyUrlMap[Key].SerializeClassVariables();
                }
            }

            using (IStorage consumerCredStore = StorageFactory.SharedStore())
            {
                InternalErrorCode Ret = consumerCredStore.Write(_signoutNotifyUrlStoreName, SerializedContent, true);
                // On a failed write the entry is deleted, so the next ReadStore finds nothing and
                // returns null; the caller gets the failure code wrapped in ErrorData.
                if (InternalErrorCode.E_OK != Ret)
                {
                    consumerCredStore.Delete(_signoutNotifyUrlStoreName);
                    ErrorData Error = new ErrorData();
                    Error.InitializeWith(Ret);
                    return Error;
                }
            }
            return null;
        }

        internal static Dictionary<string, SignoutNotifyUrlData> ReadStore()
        {
            Dictionary<string, SignoutNotifyUrlData> SignOutNotificationUrlMap = null;

            // Storage exceptions are logged and reported and give null, the same result as an
            // empty store, so callers cannot tell the two apart.
            try
            {
                using (IStorage consumerCredStore = StorageFactory.SharedStore())
                {
                    string credentialDetail = consumerCredStore.Read(_signoutNotifyUrlStoreName, true, false);

                    if (!string.IsNullOrEmpty(credentialDetail))
                    {
                        SignOutNotificationUrlMap = DeSerializeStore(credentialDetail);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Log(typeof(SignoutNotifyUrlStore), "ReadStore failed due to " + exp.Message);
                NoaUtility.SendSystemErrorNacEvent(exp);
            }
            return SignOutNotificationUrlMap;
        }

        internal static void ClearStore()
        {
            // Deletes the whole entry, which removes the URLs of every consumer key, not just the
            // current one.
            using (IStorage oAUth20CredStore = StorageFactory.SharedStore())
            {
                oAUth20CredStore.Delete(_signoutNotifyUrlStoreName);
            }
        }

        /// <summary>
        /// This method creates the self sign out queue containing signoutnotifyurls and the
        /// corresponding credentials in the store per each consumer key
        /// </summary>
        internal static Queue<string> CreateNotificationRequestQueue()
        {
            //Check for existing notify url list
            Dictionary<string, SignoutNotifyUrlData> SignoutNotifyUrlMap = ReadStore();
            if (SignoutNotifyUrlMap != null)
            {
                // Credentials come from TokenStore and are matched by the same consumer key; a key
                // with a URL but no stored credentials is skipped.
                Dictionary<string, TokenStoreData> CredentialsMap = TokenStore.GetStoreData();

                if (CredentialsMap == null)
                {
                    // No credentials at all gives null, while credentials that match no key give
                    // an empty queue.
                    return null;
                }

                Queue<string> SignoutNotifyQueue = new Queue<string>();
                string NotificationUrl = null;
                foreach (KeyValuePair<string, SignoutNotifyUrlData> CredentialItem in SignoutNotifyUrlMap)
                {
                    //  per consumer key
                    if (CredentialsMap.ContainsKey(CredentialItem.Key))
                    {
                        //add stop query param
                        NotificationUrl = SignoutNotifyUrlMap[CredentialItem.Key].NotificationUrl + Constants.StopNotification;
                        // OAUTH10 keys get their OAuth10Token appended after StopNotification;
                        // every other token type gets the OAuth20Token.
                        if (CredentialItem.Value.PrimaryTokenType == TokenType.OAUTH10)
                        {
                            NotificationUrl += CredentialsMap[CredentialItem.Key].OAuth10Token;
                        }
                        else
                        {
                            NotificationUrl += CredentialsMap[CredentialItem.Key].OAuth20Token;
                        }
                        SignoutNotifyQueue.Enqueue(NotificationUrl);
                    }
                }
                // The queue order follows the dictionary's enumeration order, which is not
                // guaranteed to be insertion order.
                return SignoutNotifyQueue;
            }//endif
            return null;
        }

        /// <summary>
        /// Deserialize the serialized string content in to a structured dictionary object
        /// </summary>
        private static Dictionary<string, SignoutNotifyUrlData> DeSerializeStore(string signoutNotifyUrlData)
        {
            Dictionary<string, SignoutNotifyUrlData> SignOutNotificationUrlMap = null;
            try
            {
                if (!string.IsNullOrEmpty(signoutNotifyUrlData))
                {
                    string[] CredStoreTokens = signoutNotifyUrlData.Split(new string[] { ";" }, StringSplitOptions.None);

                    // The map is created before parsing starts. If an entry fails (no CredSep, bad
                    // data or a duplicate key), the entries parsed before it are still returned
                    // and the rest are lost.
                    SignOutNotificationUrlMap = new Dictionary<string, SignoutNotifyUrlData>();

                    foreach (string StoreToken in CredStoreTokens)
                    {
                        // StringSplitOptions.None keeps empty pieces, so a trailing ";" produces
                        // an empty token that fails here and ends parsing.
                        string[] consumerkeyDataPair = StoreToken.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);
                        SignOutNotificationUrlMap.Add(consumerkeyDataPair[0], 
                            (consumerkeyDataPair[1]).DeSerializeClassVariables<SignoutNotifyUrlData>());
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Log(typeof(SignoutNotifyUrlStore), "DeSerializeStore failed due to " + exp.Message);
                NoaUtility.SendSystemErrorNacEvent(exp);
            }
            return SignOutNotificationUrlMap;
        }
    }

    /// <summary>
    /// XmlSerializer root for a list of branding entries, each read from a brandingInfo element;
    /// the type is public because XmlSerializer handles only public types.
    /// </summary>
    [XmlRootAttribute("localizedBrandingInfos")]
    public class LocalizedBrandingInfos
    {
        [XmlElementAttribute("brandingInfo")]
        public List<BrandingInfo> BrandingInfos { get; set; }
    }
}
