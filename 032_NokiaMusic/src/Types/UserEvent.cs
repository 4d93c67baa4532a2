using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A class that represents a user made event.
    /// </summary>
    public sealed class UserEvent
    {
        /// <summary>
        /// Initializes a new instance of the UserEvent class.
        /// </summary>
        public UserEvent()
        {
            // Events default to secondary priority; ToJToken never writes Priority, so it only
            // matters to callers that read it directly.
            this.Priority = EventPriority.Secondary;
        }

        /// <summary>
        /// Gets the id for the UserEvent. This is assigned by the service and cannot be changed by the client.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the user id. This value does not need to be set by the client.
        /// </summary>
        public string UserId { get; private set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        public string Client { get; set; }

        /// <summary>
        /// Gets or sets the client version.
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// Gets or sets the client type.
        /// </summary>
        public UserEventClientType ClientType { get; set; }

        /// <summary>
        /// Gets or sets the UserEvent visibility.
        /// </summary>
        public UserEventVisibility Visibility { get; set; }

        /// <summary>
        /// Gets or sets the UserEvent territory. This is usually a two-letter country code.
        /// </summary>
        public string Territory { get; set; }

        /// <summary>
        /// Gets or sets the DateTime of the UserEvent.
        /// 
        /// DateTime must be in UTC.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Gets or sets the play session id.
        /// </summary>
        public string PlaySessionId { get; set; }

        /// <summary>
        /// Gets or sets the device imei.
        /// </summary>
        public string Imei { get; set; }

        /// <summary>
        /// Gets or sets the carrier mobile country code.
        /// </summary>
        public string Mcc { get; set; }

        /// <summary>
        /// Gets or sets the carrier mobile network code.
        /// </summary>
        public string Mnc { get; set; }

        /// <summary>
        /// Gets or sets the device model.
        /// </summary>
        public string DeviceModel { get; set; }

        /// <summary>
        /// Gets or sets the device manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the connection type.
        /// </summary>
        public ConnectionType Connection { get; set; }

        /// <summary>
        /// Gets or sets the source uri.
        /// </summary>
        public string SourceUri { get; set; }

        /// <summary>
        /// Gets or sets the source page.
        /// </summary>
        public string SourcePage { get; set; }

        /// <summary>
        /// Gets or sets the source sub page.
        /// </summary>
        public string SourceSubPage { get; set; }

        /// <summary>
        /// Gets or sets the control instance where the event originated.
        /// </summary>
        public string SourceControl { get; set; }

        /// <summary>
        /// Gets or sets the source tag.
        /// </summary>
        public string SourceTag { get; set; }

        /// <summary>
        /// Gets or sets the navigate uri.
        /// </summary>
        public string NavigateUri { get; set; }

        /// <summary>
        /// Gets or sets the navigate page.
        /// </summary>
        public string NavigatePage { get; set; }

        /// <summary>
        /// Gets or sets the navigate sub page.
        /// </summary>
        public string NavigateSubPage { get; set; }

        /// <summary>
        /// Gets or sets the link id.
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// Gets or sets the affiliate id.
        /// </summary>
        public string AffiliateId { get; set; }

        /// <summary>
        /// Gets or sets the referrer uri.
        /// </summary>
        public string ReferrerUri { get; set; }

        /// <summary>
        /// Gets or sets the UserEvent activity.
        /// </summary>
        public UserEventActivity Activity { get; set; }

        /// <summary>
        /// Gets or sets the UserEvent action.
        /// </summary>
        public UserEventAction Action { get; set; }

        /// <summary>
        /// Gets or sets the UserEvent target.
        /// </summary>
        public UserEventTarget Target { get; set; }

        /// <summary>
        /// Gets or sets the initiator.
        /// </summary>
        public UserEventInitiator Initiator { get; set; }

        /// <summary>
        /// Gets or sets the start context.
        /// </summary>
        public string StartContext { get; set; }

        /// <summary>
        /// Gets or sets the event phase.
        /// </summary>
        public string EventPhase { get; set; }

        /// <summary>
        /// Gets or sets the elapsed time.
        /// </summary>
        public TimeSpan ElapsedTime { get; set; }

        /// <summary>
        /// Gets or sets the os version.
        /// </summary>
        public string OSversion { get; set; }

        /// <summary>
        /// Gets or sets the offset of the activity in the event measure of time.
        /// 
        /// For example if a song is being played then time as specified by the offset should be:
        /// 
        /// measure = duration of the song
        /// offset  = seconds karaoke has been running
        /// 
        /// If the song is 100 seconds long, and the user has karaokied for 50 seconds then:
        /// 
        /// offset  = 50
        /// </summary>
        public int? Offset { get; set; }

        /// <summary>
        /// Gets or sets the event priority.        
        /// </summary>
        public EventPriority Priority { get; set; }

        /// <summary>
        /// Gets or sets the event snapshot values.
        /// </summary>
        public Dictionary<string, string> SnapshotValues { get; set; }

        /// <summary>
        /// Gets or sets the event location.
        /// </summary>
        public Location Location { get; set; }

        /// <summary>
        /// Gets or sets the product associated to the event.
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// Gets or sets the mix associated to the event.
        /// </summary>
        public Mix Mix { get; set; }

        /// <summary>
        /// Gets or sets the score associated to the event.
        /// </summary>
        public int? Score { get; set; }

        /// <summary>
        /// Gets or sets the user comment of the event.
        /// </summary>
        public string UserComment { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the timing context.
        /// </summary>
        public string TimingContext { get; set; }


        /// <summary>
        /// Gets or sets the AD type.
        /// </summary>
        public string AdType { get; set; }

        /// <summary>
        /// Gets or sets the AD entity.
        /// </summary>
        public UserEventEntity Entity { get; set; }

        /// <summary>
        /// Gets or sets the variant Id's associated to the user event.
        /// </summary>
        public Dictionary<string, string> Variants { get; set; }

        /// <summary>
        /// The device's advertising id.
        /// </summary>
        public string AdId { get; set; }

        /// <summary>
        /// The store the app was installed from, and whether it came preinstalled.
        /// </summary>
        public string AppStoreName { get; set; }

        public bool? IsPreload { get; set; }

        /// <summary>
        /// The sound quality of the track the event is about.
        /// </summary>
        public Nokia.Music.Private.Commands.SoundQuality? AudioQuality { get; set; }

        public UserEventPlayType? PlayType { get; set; }

        public string PlaylistId { get; set; }

        public string SubscriptionId { get; set; }

        /// <summary>
        /// The id of the item the action was on (an offering, a package, a list entry).
        /// </summary>
        public string TargetId { get; set; }

        /// <summary>
        /// The position of the tapped item in its list.
        /// </summary>
        public int? SourceIndex { get; set; }

        /// <summary>
        /// The push-notification job and run the event answers.
        /// </summary>
        public string JobRef { get; set; }

        public string RunRef { get; set; }

        /// <summary>
        /// A search: its term, whether it was a suggestion, and how many results of each kind.
        /// </summary>
        public string SearchTerm { get; set; }

        public bool? FromSuggestion { get; set; }

        public Dictionary<UserEventCount, int> ResultCounts { get; set; }

        /// <summary>
        /// Reads the properties from the UserEvent and returns a JToken.
        /// </summary>
        /// <param name="minimalJson">True for truncated json, false for more information.</param>
        /// <returns></returns>
        public JToken ToJToken(bool minimalJson = false)
        {
            // Keys are written in this order, and JObject.Add throws on a duplicate key, so each
            // key must be added at most once.
            var json = new JObject();

            json.Add("type", "userevent");

            // Each capped field is cut to its limit rather than rejected, so an over-long value is
            // sent shortened instead of failing the whole event.
            AddIfNotNull(json, "sessionid", this.SessionId, 50);
            AddIfNotNull(json, "clientversion", this.ClientVersion, 50);
            AddIfNotNull(json, "deviceid", this.DeviceId, 50);

            // Unknown is left out entirely rather than sent, so the service sees no client type
            // instead of the word "Unknown".
            if (this.ClientType != UserEventClientType.Unknown)
            {
                json.Add("clienttype", this.ClientType.ToString());
            }

            // Visibility and action are always written, even at their enum default, unlike target,
            // connection and initiator, which are dropped when Unknown.
            json.Add("visibility", this.Visibility.ToString().ToLowerInvariant());
            // The trailing Z is literal text, not a conversion, so a local DateTime would be sent
            // with the wrong offset; callers must set UTC. Example: 2014-03-05 09:07:02.5 UTC
            // gives "2014-03-05T09:07:02.500Z".
            json.Add("datetime", this.DateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));

            json.Add("action", this.Action.ToString().ToLowerInvariant());

            if (this.Target != UserEventTarget.Unknown)
            {
                json.Add("target", this.Target.ToString().ToLowerInvariant());
            }

            // A null Offset is omitted, while zero is still sent as 0.
            if (this.Offset != null)
            {
                json.Add("offset", this.Offset);
            }

            if (this.Location != null)
            {
                json.Add("location", this.Location.ToJToken());
            }

            // Territory is cut to two characters, so "GBR" is sent as "GB".
            AddIfNotNull(json, "territory", this.Territory, 2);

            if (this.Product != null)
            {
                // minimalJson asks the product for its short form and turns off the second flag;
                // false sends the fuller form.
                json.Add("product", this.Product.ToJToken(minimalJson, !minimalJson));
            }

            if (this.Mix != null)
            {
                json.Add("mix", this.Mix.ToUserHistoryJToken());
            }

            if (this.Entity != null)
            {
                json.Add("entity", this.Entity.ToJToken());
            }

            AddIfNotNull(json, "playsessionid", this.PlaySessionId, 50);
            // Mobile country and network codes are capped at three characters, and the IMEI at
            // sixteen.
            AddIfNotNull(json, "mcc", this.Mcc, 3);
            AddIfNotNull(json, "mnc", this.Mnc, 3);
            AddIfNotNull(json, "devicemodel", this.DeviceModel, 50);
            AddIfNotNull(json, "manufacturer", this.Manufacturer, 50);
            AddIfNotNull(json, "imei", this.Imei, 16);

            if (this.Connection != ConnectionType.Unknown)
            {
                json.Add("connection", this.Connection.ToString().ToLowerInvariant());
            }

            AddIfNotNull(json, "sourceuri", this.SourceUri, 200);

            // Page and control names are lowercased but never truncated, and the null check is
            // needed because ToLowerInvariant would throw on null.
            if (this.SourcePage != null)
            {
                AddIfNotNull(json, "sourcepage", this.SourcePage.ToLowerInvariant());
            }

            if (this.SourceSubPage != null)
            {
                AddIfNotNull(json, "sourcesubpage", this.SourceSubPage.ToLowerInvariant());
            }

            if (this.SourceControl != null)
            {
                AddIfNotNull(json, "sourcecontrol", this.SourceControl.ToLowerInvariant());
            }

            AddIfNotNull(json, "sourcetag", this.SourceTag, 20);
            AddIfNotNull(json, "navigateuri", this.NavigateUri, 200);

            if (this.NavigatePage != null)
            {
                AddIfNotNull(json, "navigatepage", this.NavigatePage.ToLowerInvariant());
            }

            if (this.NavigateSubPage != null)
            {
                AddIfNotNull(json, "navigatesubpage", this.NavigateSubPage.ToLowerInvariant());
            }

            AddIfNotNull(json, "referreruri", this.ReferrerUri, 200);

            AddIfNotNull(json, "linkid", this.LinkId, 50);
            AddIfNotNull(json, "affiliateid", this.AffiliateId, 50);

            if (this.Initiator != UserEventInitiator.Unknown)
            {
                json.Add("initiator", this.Initiator.ToString().ToLowerInvariant());
            }

            if (this.StartContext != null)
            {
                AddIfNotNull(json, "startcontext", this.StartContext.ToLowerInvariant());
            }

            if (this.EventPhase != null)
            {
                AddIfNotNull(json, "eventphase", this.EventPhase.ToLowerInvariant());
            }

            // Snapshot values go out under the key "measures", not "snapshotvalues";
            // FromJTokenPrivate never reads them back.
            if (this.SnapshotValues != null)
            {
                var measures = new JObject();
                foreach(var kvp in this.SnapshotValues)
                {
                    measures.Add(kvp.Key, kvp.Value);
                }

                json.Add("measures", measures);
            }

            // Zero and negative durations are both omitted; the value is sent as fractional
            // milliseconds, so 1.5 seconds becomes 1500.
            if (this.ElapsedTime.TotalMilliseconds > 0)
            {
                json.Add("elapsedtimems", ElapsedTime.TotalMilliseconds);
            }

            AddIfNotNull(json, "osversion", this.OSversion, 20);

            if (this.Score != null)
            {
                json.Add("score", this.Score.Value);
            }

            AddIfNotNull(json, "usercomment", this.UserComment, 256);

            AddIfNotNull(json, "email", this.Email, 75);

            if (this.Activity != UserEventActivity.None)
            {
                json.Add("activity", this.Activity.ToString().ToLowerInvariant());
            }

            AddIfNotNull(json, "timingcontext", this.TimingContext);
            AddIfNotNull(json, "client", this.Client);

            if (this.AdType != null)
            {
                AddIfNotNull(json, "adtype", this.AdType.ToLowerInvariant());
            }

            AddIfNotNull(json, "adid", this.AdId, 50);
            AddIfNotNull(json, "appstore", this.AppStoreName, 50);
            if (this.IsPreload != null)
            {
                json.Add("preload", this.IsPreload.Value);
            }

            if (this.AudioQuality != null)
            {
                json.Add("audioquality", this.AudioQuality.Value.ToString().ToLowerInvariant());
            }

            if (this.PlayType != null)
            {
                json.Add("playtype", this.PlayType.Value.ToString().ToLowerInvariant());
            }

            AddIfNotNull(json, "playlistid", this.PlaylistId, 50);
            AddIfNotNull(json, "subscriptionid", this.SubscriptionId, 50);
            AddIfNotNull(json, "targetid", this.TargetId, 100);
            if (this.SourceIndex != null)
            {
                json.Add("sourceindex", this.SourceIndex.Value);
            }

            AddIfNotNull(json, "jobref", this.JobRef, 50);
            AddIfNotNull(json, "runref", this.RunRef, 50);
            AddIfNotNull(json, "searchterm", this.SearchTerm, 100);
            if (this.FromSuggestion != null)
            {
                json.Add("fromsuggestion", this.FromSuggestion.Value);
            }

            if (this.ResultCounts != null)
            {
                var counts = new JObject();
                foreach (var count in this.ResultCounts)
                {
                    counts.Add(count.Key.ToString().ToLowerInvariant(), count.Value);
                }

                json.Add("resultcounts", counts);
            }

            if (this.Variants != null)
            {
                // Variants are flattened to one space-separated string of key:value pairs, e.g.
                // {a:1, b:2} becomes "a:1 b:2". A key or value holding a space or colon cannot be
                // split back apart by FromJTokenPrivate.
                var variants = string.Empty;
                foreach (var kvp in this.Variants)
                {
                    variants = variants + string.Format("{0}:{1} ", kvp.Key, kvp.Value);
                }
                json.Add("variants", variants.TrimEnd(' '));
            }

            return json;
        }

        /// <summary>
        /// Converts a JToken to a UserEvent object.
        /// </summary>
        /// <param name="item">The JToken.</param>
        /// <param name="settings">Music client settings.</param>
        /// <returns>The UserEvent created from the JToken.</returns>
        internal static UserEvent FromJToken(JToken item, IMusicClientSettings settings)
        {
            // Fills only a subset of fields; any missing key left out here keeps its default
            // value.
            return new UserEvent
                       {
                           Action = ParseHelper.ParseEnumOrDefault(item.Value<string>("action"), UserEventAction.Unknown),
                           Client = item.Value<string>("client"),
                           ClientVersion = item.Value<string>("clientversion"),
                           DateTime = item.Value<DateTime>("datetime"),
                           Location = Location.FromJToken(item["location"]),
                           Mix = Mix.FromJToken(item["mix"], settings),
                           Offset = item.Value<int>("offset"),
                           Product = Product.FromJToken(item["product"], settings),
                           Target = ParseHelper.ParseEnumOrDefault(item.Value<string>("target"), UserEventTarget.Unknown),
                           ClientType = ParseHelper.ParseEnumOrDefault(item.Value<string>("clienttype"), UserEventClientType.Unknown)
                       };
        }

        /// <summary>
        /// Converts a JToken from private API response to a UserEvent object.
        /// </summary>
        /// <param name="item">The JToken.</param>
        /// <param name="settings">Music client settings.</param>
        /// <returns>The UserEvent created from the JToken.</returns>
        public static UserEvent FromJTokenPrivate(JToken item, IMusicClientSettings settings = null)
        {
            // Unlike FromJToken, this keeps a missing offset as null, converts the time to UTC,
            // and defaults visibility to Private when it is absent or unknown.
            var userEvent = new UserEvent
                                {
                                    Action = ParseHelper.ParseEnumOrDefault(item.Value<string>("action"), UserEventAction.Unknown),
                                    Client = item.Value<string>("client"),
                                    ClientVersion = item.Value<string>("clientversion"),
                                    DateTime = item.Value<DateTime>("datetime").ToUniversalTime(),
                                    Location = Location.FromJTokenPrivate(item["location"]),
                                    Mix = Mix.FromJTokenPrivate(item["mix"], settings),
                                    Offset = item.Value<int?>("offset"),
                                    Product = Product.FromJTokenPrivate(item["product"], settings),
                                    Target = ParseHelper.ParseEnumOrDefault(item.Value<string>("target"), UserEventTarget.Unknown),
                                    ClientType = ParseHelper.ParseEnumOrDefault(item.Value<string>("clienttype"), UserEventClientType.Unknown),
                                    Id = item.Value<string>("id"),
                                    UserId = item.Value<string>("userid"),
                                    SessionId = item.Value<string>("sessionid"),
                                    DeviceId = item.Value<string>("deviceid"),
                                    Visibility = ParseHelper.ParseEnumOrDefault(item.Value<string>("visibility"), UserEventVisibility.Private),
                                    Territory = item.Value<string>("territory"),
                                    PlaySessionId = item.Value<string>("playsessionid"),
                                    Imei = item.Value<string>("imei"),
                                    Mcc = item.Value<string>("mcc"),
                                    Mnc = item.Value<string>("mnc"),
                                    DeviceModel = item.Value<string>("devicemodel"),
                                    Manufacturer = item.Value<string>("manufacturer"),
                                    Connection = ParseHelper.ParseEnumOrDefault(item.Value<string>("connection"), ConnectionType.Unknown),
                                    SourceUri = item.Value<string>("sourceuri"),
                                    SourcePage = item.Value<string>("sourcepage"),
                                    SourceSubPage = item.Value<string>("sourcesubpage"),
                                    SourceControl = item.Value<string>("sourcecontrol"),
                                    SourceTag = item.Value<string>("sourcetag"),
                                    NavigateUri = item.Value<string>("navigateuri"),
                                    NavigatePage = item.Value<string>("navigatepage"),
                                    NavigateSubPage = item.Value<string>("navigatesubpage"),
                                    ReferrerUri = item.Value<string>("referreruri"),
                                    LinkId = item.Value<string>("linkid"),
                                    AffiliateId = item.Value<string>("affiliateid"),
                                    Initiator = ParseHelper.ParseEnumOrDefault(item.Value<string>("initiator"), UserEventInitiator.Unknown),
                                    StartContext = item.Value<string>("startcontext"),
                                    EventPhase = item.Value<string>("eventphase"),
                                    ElapsedTime = TimeSpan.FromMilliseconds(item.Value<double>("elapsedtimems")),
                                    OSversion = item.Value<string>("osversion"),
                                    Score = item.Value<int?>("score"),
                                    UserComment = item.Value<string>("usercomment"),
                                    Email = item.Value<string>("email"),
                                    Activity = ParseHelper.ParseEnumOrDefault(item.Value<string>("activity"), UserEventActivity.None),
                                    TimingContext = item.Value<string>("timingcontext"),
                                    AdType = item.Value<string>("adtype")
                                };

            // Each space-separated pair must split into exactly two parts on ':'; pairs with no
            // colon or more than one are skipped. A repeated key makes Dictionary.Add throw.
            var variants = item.Value<string>("variants");
            if (variants != null)
            {
                var kvps = variants.Split(' ');
                userEvent.Variants = new Dictionary<string, string>();
                foreach (var kvp in kvps)
                {
                    var values = kvp.Split(':');
                    if (values.Count() == 2)
                    {
                        userEvent.Variants.Add(values[0], values[1]);
                    }
                }
            }

            return userEvent;
        }

        /// <summary>
        /// Null and empty strings are both left out, so an empty value can never be sent.
        /// </summary>
        private static void AddIfNotNull(JObject json, string key, string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                json.Add(key, value);
            }
        }

        private static void AddIfNotNull(JObject json, string key, string value, int maxLength)
        {
            if (!String.IsNullOrEmpty(value))
            {
                // Substring keeps the first maxLength characters; a value of length 60 with a
                // limit of 50 loses its last 10.
                json.Add(key, value.Length <= maxLength? value : value.Substring(0, maxLength));
            }
        }
    }
}
