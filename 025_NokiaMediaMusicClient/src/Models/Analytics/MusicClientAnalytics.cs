/*
 * Turns music-client activity into analytics records and user-history events. Most Log methods
 * build an AnalyticsLogEvent with a level, view name, event name and string custom properties,
 * then pass it to the injected collector: some go through LogEvent, which strips empty values
 * first, and some go to the collector directly. Radio usage is drained from the repository one
 * record at a time. User-history data is converted to UserEvent objects, de-duplicated and handed
 * to a lazily created batcher once the account reaches the anonymous state, and a change to a
 * known network connection type flushes that batcher. Collaborators arrive both through the
 * constructor and through injected properties, which must be set before the user-history paths
 * run.
 */
namespace Nokia.Media.MusicClient.Models.Analytics
{
    using System;
    using Nokia.Music.Features.Extensions;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.AudioAgent.Core.Models.Version;
    using Nokia.Media.MusicClient.Models;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow;
    using Nokia.Media.MusicClient.Models.Subscription;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Types;
    using Nokia.Service.Analytics;
    using Nokia.Service.Media;
    using Nokia.Service.Media.Types.Radio;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Device;

    /// <summary>
    /// An instance keeps the batcher it creates, so every later add or flush through this instance
    /// reuses that one batcher.
    /// </summary>
    public sealed class MusicClientAnalytics : IMusicClientAnalytics
    {
        /// <summary>
        /// View name for events that are not tied to a screen: the login event and the library and
        /// offline-mix counts.
        /// </summary>
        private const string NonSpecificView = "None";
        /// <summary>
        /// Static, so every instance shares it: Initialise's check and its call on the collector
        /// run one at a time across all instances, not just within one.
        /// </summary>
        private static readonly object SyncLock = new object();
        private readonly IAnalyticsCollector analytics;
        private readonly IRadioDataRepository radioDataRepository;
        /// <summary>
        /// Backing field for DeviceNetworkInformation; the setter wires up the change handler
        /// before storing the value here.
        /// </summary>
        private IDeviceNetworkInformation deviceNetworkInformation;
        /// <summary>
        /// Created on first use inside SendUserHistoryToScrobblerAsync, under a lock on
        /// FeatureInjection, and reused for every later add or flush.
        /// </summary>
        private IUserHistoryBatcher scrobbler;

        /// <summary>
        /// Only the repository and the collector come through here. The injected properties below
        /// are still null right after construction and are set afterwards.
        /// </summary>
        public MusicClientAnalytics(IRadioDataRepository radioDataRepository, IAnalyticsCollector analytics)
        {
            this.radioDataRepository = radioDataRepository;
            this.analytics = analytics;
        }

        /// <summary>
        /// The getters of the logger, identifiers and device info are private: they can be set from
        /// outside but not read back.
        /// </summary>
        [InjectAttribute]
        public IMusicClientLogger MusicClientLogger
        {
            private get;
            set;
        }

        [InjectAttribute]
        public IDeviceIdentifiers DeviceIdentifiers
        {
            private get;
            set;
        }

        [InjectAttribute]
        public IDeviceInfo DeviceInfo
        {
            private get;
            set;
        }

        [InjectAttribute]
        public IFeatureInjection FeatureInjection
        {
            get;
            set;
        }

        [InjectAttribute]
        public IVersionModel VersionModel
        {
            get;
            set;
        }

        /// <summary>
        /// Setting a non-null source subscribes OnNetworkConnectionTypeChanged, so from then on a
        /// known connection type triggers a flush of pending user history.
        /// </summary>
        [InjectAttribute]
        public IDeviceNetworkInformation DeviceNetworkInformation
        {
            get
            {
                return this.deviceNetworkInformation;
            }

            set
            {
                if (value != null)
                {
                    value.NetworkConnectionTypeChanged += this.OnNetworkConnectionTypeChanged;
                }

                this.deviceNetworkInformation = value;
            }
        }

        /// <summary>
        /// Read by LogSubscriptionActivated and sent as its Referer value, in its enum-name form.
        /// </summary>
        public SubscriptionSource SubscriptionSource
        {
            get;
            set;
        }

        private bool SecondaryDataCaptureEnabled
        {
            // LogLevel is tested as flags, so this is true whenever RecordingLevel has the
            // Secondary bit set, whatever other bits are set. It decides between Anonymous and
            // Private visibility for user events.
            get { return (this.analytics.RecordingLevel & LogLevel.Secondary) == LogLevel.Secondary; }
        }

        public void Initialise()
        {
            // The check and the initialisation run under one lock, so two callers can't both see
            // IsInitialised as false and initialise the collector twice.
            lock (SyncLock)
            {
                if (!this.analytics.IsInitialised)
                {
                    this.analytics.Initialise();
                }
            }
        }

        /// <summary>
        /// Nothing is logged for a null user or a logged-out state.
        /// </summary>
        public void LogAccountLogin(IAccount user, SignedInState state, INmuSettings nmuSettings, ISubscriptionTemp subscription)
        {
            if (user != null && state != SignedInState.LoggedOut)
            {
                var analyticsLogEvent = new AnalyticsLogEvent();
                analyticsLogEvent.LogLevel = LogLevel.Primary;
                analyticsLogEvent.Type = EventTypes.ActivityEvent;
                analyticsLogEvent.ViewName = NonSpecificView;
                analyticsLogEvent.EventName = "Login";

                // Status starts as Basic and each later check may overwrite it, so the last
                // matching rule wins. For example, an active non-trial subscription together with
                // activated NMU settings gives "NMU", while an active free trial alone stays
                // "Basic".
                string subscriptionStatusString = "Basic";

                // NM+ takes precedence.
                if (subscription != null && subscription.Status == SubscriptionStatus.Active && !subscription.FreeTrial)
                {
                    subscriptionStatusString = "NM+";
                }

                // NMU takes precedence.
                if (nmuSettings != null && nmuSettings.Activated)
                {
                    subscriptionStatusString = "NMU";
                }

                analyticsLogEvent.CustomProperties.Add("Status", subscriptionStatusString);
                // A null territory becomes "Unknown". This event goes straight to the collector
                // without the empty-value filter, and each value here is non-empty.
                analyticsLogEvent.CustomProperties.Add("Territory", user.Territory ?? "Unknown");
                analyticsLogEvent.CustomProperties.Add("SignInState", state.ToString());

                this.analytics.LogEvent(analyticsLogEvent);
            }
        }

        /// <summary>
        /// Both counts go through the collector's single-application-lifetime call rather than the
        /// ordinary LogEvent path.
        /// </summary>
        public void LogApplicationStatistics(int songCount, int offlineMixesCount)
        {
            this.LogTotalSongs(songCount);
            this.LogTotalOfflineMixes(offlineMixesCount);
        }

        public void LogArtistFavourited(string currentUri, bool isFavourited, string artistId = null, string eventSource = null)
        {
            // The current page URI may be relative or absolute. The handler supplies the view name
            // used for both ViewName and src, and also the fallback artist id.
            var handler = new FavouriteArtistUriHandler(new Uri(currentUri, UriKind.RelativeOrAbsolute));

            var logProduct = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                EventName = isFavourited ? "UnfavouriteArtist" : "FavouriteArtist",
                ViewName = handler.ViewName
            };

            // An explicit artistId wins; only a null, empty or whitespace id falls back to the one
            // parsed from the URI.
            if (string.IsNullOrWhiteSpace(artistId))
            {
                artistId = handler.ArtistId;
            }

            logProduct.CustomProperties.Add("ArtistId", artistId);
            logProduct.CustomProperties.Add("src", handler.ViewName);

            if (!string.IsNullOrWhiteSpace(eventSource))
            {
                logProduct.CustomProperties.Add("srcDetail", eventSource);
            }

            // Goes through LogEvent, so a null artist id or view name is dropped rather than sent.
            this.LogEvent(logProduct);
        }

        public void LogDeeplink(string deeplinkUri)
        {
            // No ViewName is set. The deep-link URI is sent whole as src, straight to the
            // collector without the empty-value filter.
            var analyticsLogEvent = new AnalyticsLogEvent { LogLevel = LogLevel.Primary, EventName = "DeeplinkNavigation" };
            analyticsLogEvent.CustomProperties.Add("src", deeplinkUri);
            this.analytics.LogEvent(analyticsLogEvent);
        }

        /// <summary>
        /// A null download is treated as a bad argument, while a null element means the download
        /// has no current element, hence the two different exception types.
        /// </summary>
        public void LogDownloadComplete(IDownload download, IDownloadElement downloadElement)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            if (downloadElement == null)
            {
                throw new InvalidOperationException("The download has no current element");
            }

            // Don't log the second part of downloads
            if (downloadElement.MediaType == MediaType.Image)
            {
                return;
            }

            var url = downloadElement.Url;

            string entityId;
            var analyticsLogEvent = new AnalyticsLogEvent { LogLevel = LogLevel.Primary, EventName = "DownloadComplete" };
            // Multi-part downloads are logged under Radio with the element's entity id; single
            // downloads are logged under Store with the download's own id.
            if (download.IsMultiPartDownload)
            {
                // radio downloads use the entity id as the download string
                entityId = downloadElement.EntityId;
                analyticsLogEvent.ViewName = "Radio";
            }
            else
            {
                entityId = download.EntityId;
                analyticsLogEvent.ViewName = "Store";
            }

            var customProperties = analyticsLogEvent.CustomProperties;
            customProperties.Add("EntityId", entityId);
            customProperties.Add("DownloadState", download.DownloadState.ToString());
            // The status number is formatted with the invariant culture so it reads the same on
            // every device locale.
            customProperties.Add("HttpStatus", downloadElement.LastHttpStatus.ToString(CultureInfo.InvariantCulture));
            customProperties.Add("Url", url);

            // Sent directly rather than through LogEvent, so these properties are not filtered for
            // empty values.
            this.analytics.LogEvent(analyticsLogEvent);
        }

        public void LogEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            // Keys with null or empty values (which the analytics library refuses) are collected into an array first,
            // because removing entries while enumerating the dictionary would throw. Such properties are therefore never
            // sent.
            var customPropertyKeysToRemove = analyticsLogEvent.CustomProperties.Where(p => string.IsNullOrEmpty(p.Value)).Select(p => p.Key).ToArray();
            foreach (var propertyKey in customPropertyKeysToRemove)
            {
                analyticsLogEvent.CustomProperties.Remove(propertyKey);
            }

            // The dictionary is changed in place, so the caller's event object also loses those
            // keys.
            this.analytics.LogEvent(analyticsLogEvent);
        }

        public void LogNavigation(string navigationUri, string src)
        {
            // The string is parsed as relative or absolute, so both page paths and full URIs are
            // accepted; src is passed along unchanged.
            this.analytics.LogNavigationEvent(new Uri(navigationUri, UriKind.RelativeOrAbsolute), src);
        }

        public void LogProductPurchase(string productId)
        {
            // A null or empty product id logs nothing.
            if (!string.IsNullOrEmpty(productId))
            {
                var analyticsLogEvent = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Primary,
                    Type = EventTypes.ActivityEvent,
                    ViewName = "StoreProductDrillDown",
                    EventName = "Purchase"
                };
                analyticsLogEvent.CustomProperties.Add("ProductId", productId);
                this.analytics.LogEvent(analyticsLogEvent);
            }
        }

        public void LogRadioStartupTime(TimeSpan timeTaken, bool initialTrackFromService, TagData tagData)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                Type = EventTypes.ActivityEvent,
                EventName = "RadioStartup",
                ViewName = "Player",                
            };

            // Milliseconds as an invariant-culture number; for example, a 1.5 second startup gives
            // "1500".
            analyticsLogEvent.CustomProperties.Add("StartupTime", timeTaken.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
            analyticsLogEvent.CustomProperties.Add("StartingTrackProvided", initialTrackFromService.ToString(CultureInfo.InvariantCulture));
            analyticsLogEvent.CustomProperties.Add("StationId", tagData.StationId);
            // The station type goes through ParseStationType, so a Playlist source is recorded as
            // "Mix".
            analyticsLogEvent.CustomProperties.Add("RadioDataMode", this.ParseStationType(tagData.Type));
            analyticsLogEvent.CustomProperties.Add("RadioPlaybackMode", tagData.PlaybackMode.ToString());
            this.LogEvent(analyticsLogEvent);
        }

        public void LogRadioUsage()
        {
            IRadioUsageData nextRadioUsageData;
            // Drains the repository: each pass takes one record, logs it and deletes it, and the
            // loop stops when GetNextRadioUsage returns null.
            while ((nextRadioUsageData = this.radioDataRepository.GetNextRadioUsage()) != null)
            {
                // Errors are logged at Primary level; every other action is logged at Secondary.
                var analyticsLogEvent = new AnalyticsLogEvent
                {
                    LogLevel = nextRadioUsageData.ActionType == AnalyticsActionTypeEnum.Error 
                        ? LogLevel.Primary 
                        : LogLevel.Secondary,
                    Type = EventTypes.ActivityEvent,
                    EventName = nextRadioUsageData.ActionType.ToString(),
                    ViewName = "Player",                    
                };

                analyticsLogEvent.CustomProperties.Add("EntityID", nextRadioUsageData.EntityId);
                analyticsLogEvent.CustomProperties.Add("TrackName", nextRadioUsageData.TrackName);
                analyticsLogEvent.CustomProperties.Add("TrackArtist", nextRadioUsageData.TrackArtist);
                analyticsLogEvent.CustomProperties.Add("AudioQuality", nextRadioUsageData.HighQuality ? "HQ" : "Std");
                // Both numbers are rounded to one decimal place and formatted invariantly; for
                // example, 42.37 becomes "42.4".
                analyticsLogEvent.CustomProperties.Add("PercentagePlayed", Math.Round(nextRadioUsageData.PlayPosition, 1).ToString(CultureInfo.InvariantCulture));
                analyticsLogEvent.CustomProperties.Add("Skipped", nextRadioUsageData.Skipped ? "Y" : "N");
                analyticsLogEvent.CustomProperties.Add("TimePlayedSeconds", Math.Round(nextRadioUsageData.SecondsPlayed, 1).ToString(CultureInfo.InvariantCulture));
                analyticsLogEvent.CustomProperties.Add("MixStationType", nextRadioUsageData.RadioType.ToAnalyticsString());
                analyticsLogEvent.CustomProperties.Add("StationSeeds", nextRadioUsageData.Seed);
                analyticsLogEvent.CustomProperties.Add("t", nextRadioUsageData.Territory);

                // Through LogEvent, which leaves out the empty values (a mix without seeds, Play Me, has no StationSeeds).
                this.LogEvent(analyticsLogEvent);

                // Also log a skip event if skipped and not an error... This is to make funnel reports easier
                if (nextRadioUsageData.Skipped && nextRadioUsageData.ActionType != AnalyticsActionTypeEnum.Error)
                {
                    // The extra skip event carries only the entity id and goes straight to the
                    // collector at Secondary level.
                    var radioAnalyticsEvent = new AnalyticsLogEvent
                        {
                            LogLevel = LogLevel.Secondary,
                            Type = EventTypes.ActivityEvent,
                            EventName = "radio " + "Skip",
                            ViewName = "Player"
                        };

                    radioAnalyticsEvent.CustomProperties.Add("EntityID", nextRadioUsageData.EntityId);

                    this.analytics.LogEvent(radioAnalyticsEvent);
                }

                // Deletion comes after logging, so if logging throws, the record stays in the
                // repository and the loop ends there.
                this.radioDataRepository.DeleteRadioUsage(nextRadioUsageData.Id);
            }
        }

        public void LogSelectedNotification(string notificationUrl)
        {
            // The handler parses the type and id from the notification URI; LogEvent drops either
            // one if it comes back null or empty.
            var handler = new NotificationUriHandler(new Uri(notificationUrl, UriKind.RelativeOrAbsolute));
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                EventName = "ClickThroughNotification",
                ViewName = "Inbox"
            };

            analyticsLogEvent.CustomProperties.Add("NotificationType", handler.Type);
            analyticsLogEvent.CustomProperties.Add("NotificationID", handler.Id);
            analyticsLogEvent.CustomProperties.Add("NotificationUrl", notificationUrl);
            this.LogEvent(analyticsLogEvent);
        }

        /// <summary>
        /// Carries no custom properties and is logged at Secondary level through LogEvent.
        /// </summary>
        public void LogSkipLimitReached()
        {
            var analyticsLogEvent = new AnalyticsLogEvent
                {
                    EventName = "SkipLimitReached",
                    ViewName = "Player",
                    LogLevel = LogLevel.Secondary,
                    Type = EventTypes.ActivityEvent
                };
            this.LogEvent(analyticsLogEvent);
        }

        public void LogStationOfflined(Mix station)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Primary,
                    ViewName = "GarvaTo",
                    EventName = "Station Offlined",
                    Type = EventTypes.ActivityEvent
                };

            analyticsLogEvent.CustomProperties.Add("MixStationType", station.Type().ToString());
            // Artist seeds are sent as one comma-separated value, for example "a,b".
            // A mix without artist seeds (a catalogue mix) sends none: the analytics library refuses an empty value.
            string seeds = string.Join(",", station.ArtistSeeds());
            if (seeds.Length > 0) analyticsLogEvent.CustomProperties.Add("StationSeeds", seeds);
            this.analytics.LogEvent(analyticsLogEvent);
        }

        public void LogSubscriptionActivated(Guid id, bool freeTrial)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Primary,
                    ViewName = "Subscriptions",
                    EventName = "Registered For NM+",
                    Type = EventTypes.ActivityEvent
                };

            // The Guid uses its default string format, and Referer comes from the
            // SubscriptionSource set on this instance.
            analyticsLogEvent.CustomProperties.Add("UserId", id.ToString());
            analyticsLogEvent.CustomProperties.Add("Referer", this.SubscriptionSource.ToString());
            analyticsLogEvent.CustomProperties.Add("FreeTrial", freeTrial ? "Y" : "N");
            this.analytics.LogEvent(analyticsLogEvent);
        }

        public void LogTerritoryNotFound(string territory, ApiCommandStatusCode httpStatus, string httpStatusDescription, Uri requestUri)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                EventName = "TerritoryNotFound",
                ViewName = "StoreConfiguration"
            };

            analyticsLogEvent.CustomProperties.Add("Territory", territory);
            analyticsLogEvent.CustomProperties.Add("HttpStatus", httpStatus.ToString());
            analyticsLogEvent.CustomProperties.Add("HttpStatusDesc", httpStatusDescription);
            // A null request URI becomes an empty string, which LogEvent then removes, so the
            // property is simply absent from the event.
            analyticsLogEvent.CustomProperties.Add("RequestUri", requestUri != null ? requestUri.ToString() : string.Empty);
            this.LogEvent(analyticsLogEvent);
        }

        /// <summary>
        /// Visibility is overwritten from the current recording level before sending. The single
        /// event is wrapped in an array, and sendEvent is passed on to the batcher.
        /// </summary>
        public async Task LogUserEvent(UserEvent userEvent, bool sendEvent = true)
        {
            userEvent.Visibility = this.SecondaryDataCaptureEnabled ? UserEventVisibility.Anonymous : UserEventVisibility.Private;
            await this.SendUserHistoryToScrobblerAsync(new[] { userEvent }, sendEvent).ConfigureAwait(false);
        }

        public async Task SendUserHistoryEvents()
        {            
            // Stored history is read and cleared in one call, then converted, filtered and
            // de-duplicated by the UserHistoryData overload.
            var items = this.radioDataRepository.GetAndClearUserHistoryData();                                                
            await this.SendUserHistoryToScrobblerAsync(items).ConfigureAwait(false);
        }

        /// <summary>
        /// This overload adds the link even when it is null or empty; LogEvent removes it in that
        /// case.
        /// </summary>
        public void LogPinTile(string tileTitle, string tileUri)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Primary,
                    EventName = "PinTile",
                    ViewName = "PinTile",
                    Type = EventTypes.ActivityEvent
                };

            analyticsLogEvent.CustomProperties.Add("TileLink", tileUri);
            this.LogEvent(analyticsLogEvent);
        }

        public void LogPinTile(string tileTitle, Uri tileUri)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                EventName = "PinTile",
                ViewName = "PinTile",
                Type = EventTypes.ActivityEvent
            };

            // A null Uri is skipped here, since calling ToString on it would throw.
            if (tileUri != null)
            {
                analyticsLogEvent.CustomProperties.Add("TileLink", tileUri.ToString());
            }

            this.LogEvent(analyticsLogEvent);
        }

        /// <summary>
        /// Maps a stored history record to a UserEvent, or returns null for any action not listed;
        /// the caller filters those nulls out.
        /// </summary>
        private UserEvent ConvertToUserEvent(UserHistoryData usageData)
        {
            UserEventAction action;
            switch (usageData.Action)
            {
                case UserHistoryActionTypes.PlaySkipped:
                    action = UserEventAction.SkipPrev;
                    break;
                case UserHistoryActionTypes.PlayComplete:
                    action = UserEventAction.Play;
                    break;
                case UserHistoryActionTypes.PlayRangeComplete:
                    action = UserEventAction.PlaybackProgress;
                    break;
                case UserHistoryActionTypes.PlayBuffering:
                    action = UserEventAction.Start;
                    break;
                case UserHistoryActionTypes.PlayResumed:
                    action = UserEventAction.PlaySongResumeFullTrack;
                    break;
                // Pause and stop both map to Stop, so the two cannot be told apart downstream.
                case UserHistoryActionTypes.PlayPaused:
                    action = UserEventAction.Stop;
                    break;
                case UserHistoryActionTypes.PlayStopped:
                    action = UserEventAction.Stop;
                    break;
                case UserHistoryActionTypes.Love:
                    action = UserEventAction.Like;
                    break;
                case UserHistoryActionTypes.UnLove:
                    action = UserEventAction.Unlike;
                    break;
                default:
                    return null;
            }

            // Device id, client version and device identifiers come from injected properties, so
            // all of them must be set before any conversion.
            var userEvent = new UserEvent
            {
                Action = action,
                DeviceId = this.DeviceInfo.GetUniqueId(),
                DateTime = usageData.DateTime,
                Offset = usageData.Offset == null ? (int?)null : (int)usageData.Offset.GetValueOrDefault(),
                Target = UserEventTarget.StreamingTrack,
                ClientVersion = this.VersionModel.Version,
                Territory = usageData.Territory,
                Visibility = this.SecondaryDataCaptureEnabled ? UserEventVisibility.Anonymous : UserEventVisibility.Private,
                SessionId = usageData.SessionId,
                ClientType = UserEventClientType.Phone,
                Imei = this.DeviceIdentifiers.Imei,
                Mcc = this.DeviceIdentifiers.Mcc,
                Mnc = this.DeviceIdentifiers.Mnc,
                DeviceModel = this.DeviceIdentifiers.Model
            };

            if (usageData.ConnectionType != null)
            {
                // The stored connection value is cast straight to ConnectionType, so the two enums
                // must share their numbering.
                userEvent.Connection = (ConnectionType)(usageData.ConnectionType.Value);
            }

            // A location is attached only when both latitude and longitude are present; accuracy
            // and timestamp are copied as they are.
            if (usageData.LocLatitude.HasValue && usageData.LocLongitude != null)
            {
                userEvent.Location = new Location
                {
                    Latitude = usageData.LocLatitude.Value,
                    Longitude = usageData.LocLongitude.Value,
                    HorizontalAccuracy = usageData.LocHorizontalAccuracy,
                    Timestamp = usageData.LocTimestamp
                };
            }

            var product = new Product
            {
                Id = usageData.ProdId,
                Name = usageData.ProdName,
                Duration = usageData.ProdDuration == null ? (int?)null : (int)usageData.ProdDuration.Value,
            };

            // A product is always attached, even when every product field of the record is empty.
            userEvent.Product = product;

            if (!string.IsNullOrEmpty(usageData.ProdTakenFrom))
            {
                product.TakenFrom = new Product { Name = usageData.ProdTakenFrom };
            }

            if (!string.IsNullOrEmpty(usageData.ProdCreators))
            {
                // Creators are stored as one semicolon-separated string, so "A;B" becomes two
                // performers named A and B. Genres below use the same format.
                product.Performers = usageData.ProdCreators.Split(';').Select(x => new Artist
                    {
                        Name = x
                    }).ToArray();
            }

            if (!string.IsNullOrEmpty(usageData.ProdGenres))
            {
                product.Genres = usageData.ProdGenres.Split(';').Select(x => new Genre
                    {
                        Name = x
                    }).ToArray();
            }

            if (!string.IsNullOrEmpty(usageData.Mix))
            {
                // The stored mix text is deserialised back into a Mix object.
                userEvent.Mix = Mix.Deserialise(usageData.Mix);
            }

            if (!string.IsNullOrEmpty(usageData.PlaySessionId))
            {
                userEvent.PlaySessionId = usageData.PlaySessionId;
            }

            return userEvent;
        }

        private void LogTotalOfflineMixes(int offlineMixesCount)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                ViewName = NonSpecificView,
                EventName = "OfflineMixesCount"
            };

            analyticsLogEvent.CustomProperties.Add("OfflineCount", offlineMixesCount.ToString(CultureInfo.InvariantCulture));
            this.analytics.LogSingleApplicationLifetimeEvent(analyticsLogEvent);
        }

        private void LogTotalSongs(int songCount)
        {
            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Primary,
                ViewName = NonSpecificView,
                EventName = "LibrarySongCount"
            };

            analyticsLogEvent.CustomProperties.Add("LibraryCount", songCount.ToString(CultureInfo.InvariantCulture));
            this.analytics.LogSingleApplicationLifetimeEvent(analyticsLogEvent);
        }

        private async void OnNetworkConnectionTypeChanged(NetworkConnectionType networkConnectionType)
        {
            // Unknown connection types are ignored, and so are changes that arrive before
            // FeatureInjection is set, since the send path locks on it and uses it. Calling
            // without events takes the flush branch.
            if (networkConnectionType != NetworkConnectionType.Unknown && this.FeatureInjection != null)
            {
                await this.SendUserHistoryToScrobblerAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Four source types get fixed labels; any other type falls back to its enum name.
        /// </summary>
        private string ParseStationType(MusicSourceType type)
        {
            switch (type)
            {
                case MusicSourceType.Playlist:
                    return "Mix";
                case MusicSourceType.Preview:
                    return "Preview";
                case MusicSourceType.Artist:
                    return "Artist";
                case MusicSourceType.Local:
                    return "Local";
                default:
                    return type.ToString();
            }
        }
        
        private async Task SendUserHistoryToScrobblerAsync(IEnumerable<UserHistoryData> items)
        {
            // Unknown actions come back null and are dropped. Distinct with EventComparer then
            // merges events that are equal on action, target, product and offset, keeping the
            // first of each.
            var userEvents = items.Select(this.ConvertToUserEvent).Where(x => x != null).Distinct(new EventComparer()).ToArray();

            // Only a non-empty batch is passed on, so an empty read never reaches the batcher or
            // the account check. The array binds to the UserEvent overload, with sendEvents left
            // at true.
            if (userEvents.Length > 0)
            {
                await this.SendUserHistoryToScrobblerAsync(userEvents).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// With events, it adds them to the batcher; with null, it asks the batcher to send what it
        /// holds. In both cases this happens only after the account reaches the Anonymous state.
        /// </summary>
        private async Task SendUserHistoryToScrobblerAsync(IEnumerable<UserEvent> userEvents = null, bool sendEvents = true)
        {
            bool locked = false;
            try
            {
                // Enter with the locked flag means Exit runs only when the lock was actually
                // taken. The lock is released before the await below, because a monitor must be
                // exited on the thread that entered it and an await can resume on another thread.
                Monitor.Enter(this.FeatureInjection, ref locked);                
                if (this.scrobbler == null)
                {
                    this.scrobbler = this.FeatureInjection.CreateUserHistoryBatcher();
                }
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this.FeatureInjection);
                }
            }
            
            // If the account cannot reach that state, the call ends without adding or sending
            // anything.
            if (await this.FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.Anonymous).ConfigureAwait(false))
            {
                if (userEvents != null)
                {
                    // This is a bit heavy... We need to clean up the mix before persisting
                    var events = userEvents as UserEvent[] ?? userEvents.ToArray();
                    foreach (var userEvent in events)
                    {
                        if (userEvent.Mix != null)
                        {
                            // Cloned first, so clearing the name and adding a seed don't alter a
                            // Mix object that something else still holds.
                            userEvent.Mix = userEvent.Mix.Clone();
                            userEvent.Mix.Name = null; // Don't want to save names as user may be offline when they go online and it is no longer accurate
                            if (userEvent.Mix.Id == null && !userEvent.Mix.Seeds.AnySafe())
                            {
                                // If mix is on the fly we need to add the seed
                                userEvent.Mix.Seeds = new SeedCollection(new[] { Seed.FromUserId(this.FeatureInjection.AccountInstance.Id) });
                            }
                        }
                    }

                    this.scrobbler.AddUserHistories(this.FeatureInjection.AccountInstance.Id, events, sendEvents);
                }
                else
                {
                    this.scrobbler.SendUserHistories(this.FeatureInjection.AccountInstance.Id);
                }
            }                                               
        }

        /// <summary>
        /// Equality used to drop repeated events before batching. Date, session and device fields
        /// are ignored, so two plays of the same product at the same offset count as one.
        /// </summary>
        internal class EventComparer : IEqualityComparer<UserEvent>
        {
            public bool Equals(UserEvent x, UserEvent y)
            {
                return x.Action == y.Action && x.Target == y.Target && x.Product.Equals(y.Product) && x.Offset == y.Offset;
            }

            public int GetHashCode(UserEvent obj)
            {
                // Summing the four hashes gives equal events equal hashes, as long as Product's
                // hash agrees with its Equals.
                return  obj.Action.GetHashCode() +
                        obj.Target.GetHashCode() +
                        obj.Product.GetHashCode() +
                        obj.Offset.GetHashCode();
            }
        }        
    }
}
