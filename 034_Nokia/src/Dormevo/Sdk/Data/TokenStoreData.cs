using System;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.Data
{
    /// <summary>
    /// This class is used to store the token data within shared store
    /// </summary>
    internal class TokenStoreData
    {
        /// <summary>
        /// contructor of class TokenStoreData. This call is used to initialize the variables in TokenStoreData class
        /// </summary>
        internal TokenStoreData(string oauth10Token, string oauth10TokenSecret, DateTime oauth10TokenExpiry, string oauth20Token, string oauth20RefreshToken, string consumerKey, string consumerSecret)
        {
            OAuth10Token = oauth10Token;
            OAuth10TokenSecret = oauth10TokenSecret;
            OAuth10TokenExpiry = oauth10TokenExpiry;
            OAuth20Token = oauth20Token;
            OAuth20RefreshToken = oauth20RefreshToken;
            ConsumerKey = consumerKey;
            ConsumerSecret = consumerSecret;
        }

        /// <summary>
        /// This property is used to get/set the oAuth10Token 
        /// </summary>
        internal string OAuth10Token { get; private set; }

        /// <summary>
        /// This property is used to get/set the oAuth10Token Secret
        /// </summary>
        internal string OAuth10TokenSecret { get; private set; }

        /// <summary>
        /// This property is used to get/set the oAuth10Token Expiry
        /// </summary>
        internal DateTime OAuth10TokenExpiry { get; private set; }

        /// <summary>
        /// This property is used to get/set the oAuth20Token 
        /// </summary>
        internal string OAuth20Token { get; private set; }

        /// <summary>
        /// This property is used to get/set the oAuth20Refresh Token
        /// </summary>
        internal string OAuth20RefreshToken { get; private set; }

        /// <summary>
        /// This property is used to get/set the Consumer's secret 
        /// </summary>
        internal string ConsumerSecret { get; private set; }

        /// <summary>
        /// This property is used to get/set the consumer key
        /// </summary>
        internal string ConsumerKey { get; private set; }

        /// <summary>
        /// This method is used in serialization of the token data
        /// </summary>
        /// <returns>Token data as a string</returns>
        internal string Serialize()
        {
            // This writes seven fields in a fixed order, and DeSerialize accepts only exactly
            // seven. No field may contain KeyValSep, CredSep or ';'. Null tokens concatenate as
            // empty strings, so they read back as "" rather than null. The expiry is written as
            // UTC ticks, so DateTime.MinValue is written as "0". The private setters leave an
            // instance unchanged after construction.
            return OAuth10Token
                + Constants.KeyValSep + OAuth10TokenSecret
                + Constants.KeyValSep + OAuth10TokenExpiry.ToUniversalTime().Ticks.ToString()
                + Constants.KeyValSep + OAuth20Token
                + Constants.KeyValSep + OAuth20RefreshToken
                + Constants.KeyValSep + ConsumerKey
                + Constants.KeyValSep + ConsumerSecret;
        }

        /// <summary>
        /// This method is used in deserialization of the token data
        /// </summary>
        /// <param name="tokenData">Token Data in string format</param>
        /// <returns>An instance of TokenStoreData class</returns>
        internal static TokenStoreData DeSerialize(string tokenData)
        {
            // Returns null for empty input, a field count other than seven, or an unparsable
            // expiry. The store skips such entries.
            TokenStoreData retVal = null;
            if (!string.IsNullOrEmpty(tokenData))
            {
                try
                {
                    string[] sortableProps = tokenData.Split(new string[] { Constants.KeyValSep }, StringSplitOptions.None);
                    if (sortableProps.Length == 7)
                    {
                        retVal = new TokenStoreData(
                        sortableProps[0],
                        sortableProps[1],
                        new DateTime(Convert.ToInt64(sortableProps[2]), DateTimeKind.Utc),
                        sortableProps[3],
                        sortableProps[4],
                        sortableProps[5],
                        sortableProps[6]
                        );
                    }
                }
                catch (Exception e) 
                {
                    NoaUtility.SendSystemErrorNacEvent(e);
                }
            }
            return retVal;
        }
    }
}
