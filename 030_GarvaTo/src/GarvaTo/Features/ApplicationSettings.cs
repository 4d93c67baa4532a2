/*
 * Exposes the app's persisted preferences and one-off flags as typed properties backed by an
 * ISettingsStorage, each keyed by a constant from the nested Keys class. Getters read their key
 * through the storage's typed Value call. Setters go through SetValue, which deletes the key when
 * given null and writes it otherwise. The two high-quality audio properties fall back to device
 * and store-configuration defaults when nothing is stored. Notification history is kept as a
 * collection of JSON strings, and timestamps as UTC round-trip strings that are parsed back on
 * every read.
 */
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GarvaTo.Features
{
    public class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// Backing store for every property; each getter goes to it on every access, and this class
        /// caches nothing.
        /// </summary>
        private readonly ISettingsStorage _settingsStorage;
        /// <summary>
        /// Supplies the store-level high-quality audio defaults, consulted only when no user choice
        /// is stored.
        /// </summary>
        private readonly ICurrentStoreConfiguration _currentConfiguration;
        /// <summary>
        /// Used only to turn high-quality audio off by default on low-memory devices.
        /// </summary>
        private readonly IClientDetails _clientDetails;

        /// <summary>
        /// Storage key names; stored values are found only by these exact strings, so renaming one
        /// leaves entries written under the old name unread.
        /// </summary>
        internal class Keys
        {
            public const string AllowUsageData = "AllowUsageDataKey";
            public const string AcceptedTermsPrivacyVersion = "AcceptedTermsPrivacyVersionKey";
            public const string DontPromptForUpdateOnVersion = "DontPromptForUpdateOnVersion";
            public const string SeenThumbsUpMessage = "SeenThumbsUpMessageKey";
            public const string SeenThumbsDownMessage = "SeenThumbsDownMessageKey";
            public const string AskedUseMyLocation = "AskedUseMyLocationKey";
            public const string UseMyLocation = "UseMyLocationKey";
            public const string BeenThroughFTU = "BeenThroughFTU";
            public const string BeenThroughPlayMeFTU = "BeenThroughPlayMeFTU";
            public const string HasTasteProfile = "HasTasteProfile";
            public const string HasSignedOut = "HasSignedOut";
            public const string UseHighQualityOverWiFi = "UseHighQualityOverWiFi";
            public const string UseHighQualityOverCellular = "UseHighQualityOverCellular";
            public const string UseClipMode = "UseClipMode";
            public const string ReviewInStorePromptTrigger = "ReviewInStorePromptTrigger";
            public const string HasSeenReviewInStorePrompt = "HasSeenReviewInStorePrompt";
            public const string HasShownPlayerHintBubble = "HasShownPlayerHintBubbleKey";
            public const string NPSDelightsOfflineCount = "NPSDelightsOfflineCount";
            public const string NPSDelightsOnlinePlayCount = "NPSDelightsOnlinePlayCount";
            public const string NPSDelightsHasBeenShownPrompt = "NPSDelightsHasBeenShownPrompt";
            public const string HasOfflinedAMix = "HasOfflinedAMixKey";
            public const string NotificationRegistrationControlHash = "NotificationRegistrationControlHash";
            public const string NotificationsUserHistoryEvents = "NotificationsUserHistoryEvents";
            public const string AcknowledgedExpiredTrial = "AcknowledgedExpiredTrial";
            public const string SeenArtistLikeMessage = "SeenArtistLikeMessageKey";
            public const string SeenArtistDislikeMessage = "SeenArtistDislikeMessageKey";
            public const string TermsAndConditionsAcceptedTimestamp = "TermsAndConditionsAcceptedTimestamp";
            public const string TermsAndConditionsLatestIssuedTimestamp = "TermsAndConditionsLatestIssuedTimestamp";
        }

        /// <summary>
        /// Only keeps the three dependencies; nothing is read from storage until a property is
        /// accessed.
        /// </summary>
        public ApplicationSettings(ISettingsStorage settingsStorage, ICurrentStoreConfiguration currentConfiguration, IClientDetails clientDetails)
        {
            _settingsStorage = settingsStorage;
            _currentConfiguration = currentConfiguration;
            _clientDetails = clientDetails;
        }

        /// <summary>
        /// Read as bool?, so null is available to mean no recorded choice, and assigning null
        /// removes the key.
        /// </summary>
        public bool? AllowUsageData
        {
            get
            {
                return _settingsStorage.Value<bool?>(Keys.AllowUsageData);
            }

            set
            {
                SetValue(Keys.AllowUsageData, value);
            }
        }

        /// <summary>
        /// Read as a plain int and written on every set, because an int is never null and so never
        /// takes SetValue's delete branch.
        /// </summary>
        public int AcceptedTermsPrivacyVersion
        {
            get
            {
                return _settingsStorage.Value<int>(Keys.AcceptedTermsPrivacyVersion);
            }

            set
            {
                SetValue(Keys.AcceptedTermsPrivacyVersion, value);
            }
        }

        /// <summary>
        /// Assigning null deletes the key rather than storing a null string.
        /// </summary>
        public string DontPromptForUpdateOnVersion
        {
            get
            {
                return _settingsStorage.Value<string>(Keys.DontPromptForUpdateOnVersion);
            }

            set
            {
                SetValue(Keys.DontPromptForUpdateOnVersion, value);
            }
        }

        public string AcknowledgedExpiredTrial
        {
            get
            {
                return _settingsStorage.Value<string>(Keys.AcknowledgedExpiredTrial);
            }

            set
            {
                SetValue(Keys.AcknowledgedExpiredTrial, value);
            }
        }

        /// <summary>
        /// Like the other flags read with Value&lt;bool&gt;, the getter yields true or false and
        /// never null, even though the property type allows null; assigning null still deletes the
        /// key.
        /// </summary>
        public bool? SeenThumbsUpMessage
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.SeenThumbsUpMessage);
            }

            set
            {
                SetValue(Keys.SeenThumbsUpMessage, value);
            }
        }

        public bool? SeenThumbsDownMessage
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.SeenThumbsDownMessage);
            }

            set
            {
                SetValue(Keys.SeenThumbsDownMessage, value);
            }
        }

        public bool? AskedUseMyLocation
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.AskedUseMyLocation);
            }

            set
            {
                SetValue(Keys.AskedUseMyLocation, value);
            }
        }

        public bool? UseMyLocation
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.UseMyLocation);
            }

            set
            {
                SetValue(Keys.UseMyLocation, value);
            }
        }

        public bool? BeenThroughFTU
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.BeenThroughFTU);
            }

            set
            {
                SetValue(Keys.BeenThroughFTU, value);
            }
        }

        /// <summary>
        /// Whether or not the user has been through the Play Me experience (And so shouldn't have the Play Me experience automatically start)
        /// </summary>
        public bool? BeenThroughPlayMeFTU
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.BeenThroughPlayMeFTU);
            }

            set
            {
                SetValue(Keys.BeenThroughPlayMeFTU, value);
            }
        }

        public bool? HasTasteProfile
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.HasTasteProfile);
            }

            set
            {
                 SetValue(Keys.HasTasteProfile, value);
            }
        }

        public bool? HasSignedOut
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.HasSignedOut);
            }

            set
            {
                SetValue(Keys.HasSignedOut, value);
            }
        }

        /// <summary>
        /// Effective Wi-Fi quality choice: a stored value wins; otherwise low-memory devices get
        /// false, and others get the store configuration's setting, or true when that is unset.
        /// </summary>
        public bool UseHighQualityOverWiFi
        {
            get
            {
                // Read as bool? so a missing entry can be told apart from an explicit false.
                bool? val = _settingsStorage.Value<bool?>(Keys.UseHighQualityOverWiFi);

                if (null == val)
                {
                    // The low-memory check comes before the configuration lookup, so it overrides
                    // a store configuration that turns high quality on.
                    if (_clientDetails.IsLowMemoryDevice)
                    {
                        return false;
                    }

                    // Example: nothing stored, a normal-memory device and a null configuration
                    // value give true.
                    return _currentConfiguration.HighQualityAudioOverWifiOn ?? true;
                }

                return val.Value;
            }

            // Assigning a bool always writes the key, so after the first set the defaults above
            // are no longer consulted through this property.
            set
            {
                SetValue(Keys.UseHighQualityOverWiFi, value);
            }
        }

        /// <summary>
        /// Same fallback order as the Wi-Fi setting, but an unset store configuration defaults to
        /// false here.
        /// </summary>
        public bool UseHighQualityOverCellular
        {
            get
            {
                bool? val = _settingsStorage.Value<bool?>(Keys.UseHighQualityOverCellular);

                if (null == val)
                {
                    if (_clientDetails.IsLowMemoryDevice)
                    {
                        return false;
                    }

                    // Example: nothing stored, a normal-memory device and a null configuration
                    // value give false here, while the Wi-Fi setting would give true.
                    return _currentConfiguration.HighQualityAudioOverCellularOn ?? false;
                }

                return val.Value;
            }

            set
            {
                SetValue(Keys.UseHighQualityOverCellular, value);
            }
        }

        /// <summary>
        /// Shared write path for every setter: null removes the key, and anything else is handed to
        /// PutValue under that key.
        /// </summary>
        private void SetValue<T>(string key, T value)
        {
            // For a non-nullable T such as bool or int this comparison is always false, so those
            // values are always written; only nullable, reference or string values can reach the
            // delete.
            if (value == null)
            {
                _settingsStorage.Delete(key);
            }
            else
            {
                _settingsStorage.PutValue(key, value);
            }
        }

        /// <summary>
        /// A non-nullable flag, so setting false writes false rather than removing the key.
        /// </summary>
        public bool UseClipMode
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.UseClipMode);
            }

            set
            {
                SetValue(Keys.UseClipMode, value);
            }
        }

        public bool ReviewInStorePromptTrigger
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.ReviewInStorePromptTrigger);
            }

            set
            {
                SetValue(Keys.ReviewInStorePromptTrigger, value);
            }
        }

        public bool HasSeenReviewInStorePrompt
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.HasSeenReviewInStorePrompt);
            }

            set
            {
                SetValue(Keys.HasSeenReviewInStorePrompt, value);
            }
        }

        public bool HasShownPlayerHintBubble
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.HasShownPlayerHintBubble);
            }
            set
            {
                SetValue(Keys.HasShownPlayerHintBubble, value);
            }
        }

        /// <summary>
        /// Plain int counter; each assignment overwrites the stored count.
        /// </summary>
        public int NPSDelightsOfflineCount
        {
            get
            {
                return _settingsStorage.Value<int>(Keys.NPSDelightsOfflineCount);
            }
            set
            {
                SetValue(Keys.NPSDelightsOfflineCount, value);
            }
        }

        public int NPSDelightsOnlinePlayCount
        {
            get
            {
                return _settingsStorage.Value<int>(Keys.NPSDelightsOnlinePlayCount);
            }
            set
            {
                SetValue(Keys.NPSDelightsOnlinePlayCount, value);
            }
        }

        public bool NPSDelightsHasBeenShownPrompt
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.NPSDelightsHasBeenShownPrompt);
            }
            set
            {
                SetValue(Keys.NPSDelightsHasBeenShownPrompt, value);
            }
        }

        public bool HasOfflinedAMix
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.HasOfflinedAMix);
            }
            set
            {
                SetValue(Keys.HasOfflinedAMix, value);
            }
        }

        /// <summary>
        /// Stores the int exactly as given; this class neither computes nor checks it.
        /// </summary>
        public int NotificationRegistrationControlHash
        {
            get
            {
                return _settingsStorage.Value<int>(Keys.NotificationRegistrationControlHash);
            }
            set
            {
                SetValue(Keys.NotificationRegistrationControlHash, value);
            }
        }

        /// <summary>
        /// Persisted as one stored collection of JSON strings, one string per event.
        /// </summary>
        public IList<INotificationUserHistory> NotificationsUserHistoryEvents
        {
            get
            {
                // Built fresh on every read, so changes to the returned list are not saved until
                // the whole list is assigned back.
                IList<INotificationUserHistory> userHistoryEvents = new List<INotificationUserHistory>();
                ICollection<string> serializedNotifications = _settingsStorage.Value<ICollection<string>>(Keys.NotificationsUserHistoryEvents);

                // Missing or empty storage yields an empty list, never null.
                if (serializedNotifications != null && serializedNotifications.Count > 0)
                {
                    foreach (string notification in serializedNotifications)
                    {
                        // Each string is deserialized to the concrete NotificationUserHistory
                        // type, since the deserializer cannot create an instance of the interface.
                        userHistoryEvents.Add(JsonConvert.DeserializeObject<NotificationUserHistory>(notification));
                    }
                }

                return userHistoryEvents;
            }
            set
            {
                // Null or empty input removes the key, so an empty history and an absent one read
                // back identically as an empty list.
                if (value != null && value.Count > 0)
                {
                    List<string> serializedNotifications = new List<string>();
                    foreach (INotificationUserHistory notification in value)
                    {
                        serializedNotifications.Add(JsonConvert.SerializeObject(notification));
                    }
                    SetValue<ICollection<string>>(Keys.NotificationsUserHistoryEvents, serializedNotifications);
                }
                else
                {
                    SetValue<ICollection<string>>(Keys.NotificationsUserHistoryEvents, null);
                }
            }
        }

        public DateTime? TermsAndConditionsAcceptedTimestamp
        {
            get
            {
                return GetNullableDateTimeValueFromStorage(Keys.TermsAndConditionsAcceptedTimestamp);
            }
            set
            {
                SetNullableDateTimeValueInStorage(Keys.TermsAndConditionsAcceptedTimestamp, value);
            }
        }

        public DateTime? TermsAndConditionsLatestIssuedTimestamp
        {
            get
            {
                return GetNullableDateTimeValueFromStorage(Keys.TermsAndConditionsLatestIssuedTimestamp);
            }
            set
            {
                SetNullableDateTimeValueInStorage(Keys.TermsAndConditionsLatestIssuedTimestamp, value);
            }
        }

        public bool? SeenArtistLikeMessage
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.SeenArtistLikeMessage);
            }

            set
            {
                SetValue(Keys.SeenArtistLikeMessage, value);
            }
        }

        public bool? SeenArtistDislikeMessage
        {
            get
            {
                return _settingsStorage.Value<bool>(Keys.SeenArtistDislikeMessage);
            }

            set
            {
                SetValue(Keys.SeenArtistDislikeMessage, value);
            }
        }


        /// <summary>
        /// Null or empty stored text means no timestamp; anything else goes to DateTime.Parse,
        /// which throws FormatException on text it cannot read.
        /// </summary>
        private DateTime? GetNullableDateTimeValueFromStorage(string key)
        {
            string timestamp = _settingsStorage.Value<string>(key);
            if (!string.IsNullOrEmpty(timestamp))
            {
                // DateTime.Parse uses the current culture, and for the trailing UTC designator
                // written by the setter it returns the value converted to local time.
                return DateTime.Parse(timestamp);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Clearing a timestamp deletes its key; a value is converted to UTC and written in the
        /// round-trip "o" format, which ends with the Z designator.
        /// </summary>
        private void SetNullableDateTimeValueInStorage(string key, DateTime? value)
        {
            if (!value.HasValue)
            {
                // The type argument is needed because a bare null gives the compiler nothing to
                // infer T from; the null then takes SetValue's delete branch.
                SetValue<string>(key, null);
            }
            else
            {
                // ToUniversalTime treats a value of Unspecified kind as local time before
                // converting it.
                SetValue(key, value.Value.ToUniversalTime().ToString("o"));
            }
        }
    }
}
