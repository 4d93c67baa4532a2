using System;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Utilities;
using System.Globalization;
using Nokia.Noa.Utilities.Storage;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Dormevo.Sdk.Data
{
    /// <summary>
    /// This class is used to store the data within shared store
    /// </summary>
    internal class SharedStoreData
    {
        /// <summary>
        /// These defaults are what DeSerialize returns when the stored text is empty or cannot be
        /// parsed. HasWelcomedUser starts true.
        /// </summary>
        internal SharedStoreData()
        {
            SignedInUserName = string.Empty;
            AccountId = string.Empty;
            LastLoginTimeStamp = new DateTime();
            HasWelcomedUser = true;
            FirstName = string.Empty;
            LastName = string.Empty;
            Country = string.Empty;
            Language = string.Empty;
            PartnerId = string.Empty;
            PartnerName = string.Empty;
            OpenUpdatePasswordInCaseOfError = false;
            AccountType = NoAType.Normal;
            PendingTOS = false;
            NokiaServerTimeOffset = new TimeSpan();
            SIMDataCache = string.Empty;
        }

        /// <summary>
        /// This property is used to get/set the user name
        /// </summary>
        internal string SignedInUserName { get; set; }

        /// <summary>
        /// This property keeps the slot in the stored format and always returns an empty string
        /// </summary>
        internal string Validator { get { return string.Empty; } } //Empty as we do not need any more this functionality

        /// <summary>
        /// This property is used to get/set the account id
        /// </summary>
        internal string AccountId { get; set; }

        /// <summary>
        /// This property is used to get/set the last login timestamp
        /// </summary>
        internal DateTime LastLoginTimeStamp { get; set; }

        /// <summary>
        /// This property is used to get/set a flag to see if the user has been welcomed yet
        /// </summary>
        internal bool HasWelcomedUser { get; set; }

        /// <summary>
        /// This property is used to get/set the first name
        /// </summary>
        internal string FirstName { get; set; }

        /// <summary>
        /// This property is used to get/set the last name
        /// </summary>
        internal string LastName { get; set; }

        /// <summary>
        /// This property is used to get/set the country
        /// </summary>
        internal string Country { get; set; }

        /// <summary>
        /// This property is used to get/set the language
        /// </summary>
        internal string Language { get; set; }

        /// <summary>
        /// This property is used to get/set the partner id
        /// </summary>
        internal string PartnerId { get; set; }

        /// <summary>
        /// This property is used to get/set the partner name
        /// </summary>
        internal string PartnerName { get; set; }

        /// <summary>
        /// This property is used to get/set the flag to open the update password screen in case of error
        /// </summary>
        internal bool OpenUpdatePasswordInCaseOfError { get; set; }

        /// <summary>
        /// This property is used to signify the type of Account
        /// </summary>
        internal NoAType AccountType { get; set; }

        /// <summary>
        /// This property is used to check if the Account Type is kid but the TOS were not accepted by an adult yet
        /// </summary>
        internal bool PendingTOS { get; set; }

        /// <summary>
        /// This property is used to get/set the offset of nokia server time and device time
        /// </summary>
        internal TimeSpan NokiaServerTimeOffset { get; set; }

        /// <summary>
        /// A Serialized string of SIM data that will be used in case getsimdata API is called without any internet connections.
        /// </summary>
        internal string SIMDataCache { get; set; }

        /// <summary>
        /// This method is used in deserialization of the shared store data
        /// </summary>
        /// <param name="data">Data read from the shared store in string format</param>
        /// <returns>An instance of type SharedStoreData</returns>
        internal static SharedStoreData DeSerialize(string data)
        {
            SharedStoreData retData = null;
            bool recreate = false;

            if (!string.IsNullOrEmpty(data))
            {
            try
            {
                // Fields are positional and must match the order in Serialize. Index 1 is the
                // Validator slot, which is always written empty and is skipped here. Input with
                // fewer than 15 fields throws here and is treated as corrupt below. Index 15 is
                // optional, so data saved without the SIM cache still loads.
                string[] sortableProps = data.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);

                // The tick counts are parsed back as UTC, and "0" means no login time was stored.
                // Booleans come back from the "True"/"False" text that concatenation writes. The
                // account type is stored by name and matched case-sensitively.
                retData = new SharedStoreData
                {
                    SignedInUserName = sortableProps[0],
                    AccountId = sortableProps[2],
                    LastLoginTimeStamp = sortableProps[3] != "0" ? new DateTime(Convert.ToInt64(sortableProps[3]), DateTimeKind.Utc) : new DateTime(),
                    HasWelcomedUser = bool.Parse(sortableProps[4].ToLower()),
                    FirstName = sortableProps[5],
                    LastName = sortableProps[6],
                    Country = sortableProps[7],
                    Language = sortableProps[8],
                    NokiaServerTimeOffset = new TimeSpan(Convert.ToInt64(sortableProps[9], CultureInfo.InvariantCulture)),
                    PartnerId = sortableProps[10],
                    PartnerName = sortableProps[11],
                    OpenUpdatePasswordInCaseOfError = bool.Parse(sortableProps[12].ToLower()),
                    AccountType = (NoAType)Enum.Parse(typeof(NoAType), sortableProps[13], false),
                    PendingTOS = bool.Parse(sortableProps[14].ToLower()),
                    SIMDataCache = sortableProps.Length > 15 ? sortableProps[15] : string.Empty,
                };
                }
                catch (Exception e)
                {
                    // A single bad field discards the whole record, not just that field.
                    recreate = true;
                    NoaUtility.SendSystemErrorNacEvent(e);
                }
            }
            else {
                recreate = true;
            }

            // Empty input and unreadable input both recreate storage, so DeSerialize never returns
            // null.
            if (recreate)
            {
                PersistentDataHandler.Instance.RecreateStorage();
                retData = new SharedStoreData();
            }

            return retData;
        }

        /// <summary>
        /// This method is used in serialization of the shared store data
        /// </summary>
        /// <returns>Shared Store data as string</returns>
        internal string Serialize()
        {
            // This writes 16 fields joined by CredSep in a fixed order that DeSerialize reads by
            // index. No field may contain CredSep, or every later index shifts. The offset is raw
            // ticks, so an offset of one second is written as 10000000. SIMDataCache stays last
            // because the reader treats it as optional.
            return SignedInUserName
                 + Constants.CredSep + Validator
                 + Constants.CredSep + AccountId
                 + Constants.CredSep + LastLoginTimeStamp.ToUniversalTime().Ticks.ToString()
                 + Constants.CredSep + HasWelcomedUser
                 + Constants.CredSep + FirstName
                 + Constants.CredSep + LastName
                 + Constants.CredSep + Country
                 + Constants.CredSep + Language
                 + Constants.CredSep + NokiaServerTimeOffset.Ticks.ToString()
                 + Constants.CredSep + PartnerId
                 + Constants.CredSep + PartnerName
                 + Constants.CredSep + OpenUpdatePasswordInCaseOfError
                 + Constants.CredSep + AccountType
                 + Constants.CredSep + PendingTOS
                 + Constants.CredSep + SIMDataCache
                ;
        }
    }
}
