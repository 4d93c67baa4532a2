/*
 * Holds the state of the track now playing as change-notifying properties and moves that state to
 * and from JSON. Most setters go through the base class's SetProperty. PlayPosition raises
 * PlayPositionChanged instead, and Product raises nothing. Parse matches each top-level JSON key
 * to a property of the same name found by reflection, converts the token to that property's type
 * in SetPropertyValue, and then raises Changed once. Serialise writes the object back out with
 * Json.NET, and TrackArtworkUpdated and SwappedToOfflineMix only forward to their events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising.Vast;

namespace GarvaTo.Features.Player
{
    public sealed class PlayerDetails : NotifyPropertyChangedBase, IPlayerDetails
    {
        #region Fields

        /// <summary>
        /// Built once for the type and shared by every instance. Parse compares JSON keys to these
        /// names exactly, including case.
        /// </summary>
        private static readonly IList<PropertyInfo> Properties =
            typeof(PlayerDetails).GetRuntimeProperties().ToList();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Used by TrackArtworkUpdated(string) to build a throwaway instance to parse into.
        /// </summary>
        public PlayerDetails()
        {
        }

        public PlayerDetails(IDispatcher dispatch) : base(dispatch)
        {
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised by the PlayPosition setter on every assignment, even when the value is unchanged.
        /// </summary>
        public event EventHandler<PlayerDetailsPositionEventArgs> PlayPositionChanged;

        /// <summary>
        /// Raised only through RaiseUpdate, which Parse calls once after all keys are applied, so a
        /// subscriber sees the whole update at once.
        /// </summary>
        public event Action<IPlayerDetails> Changed;

        /// <summary>
        /// Carries only the next-track artwork Uri taken from the details passed to
        /// TrackArtworkUpdated.
        /// </summary>
        public event Action<Uri> NextTrackArtworkUpdated;

        public event Action AutomaticallySwappedToOfflineMix;
        #endregion Events

        #region Properties

        private ErrorState _errorState;
        public ErrorState ErrorState
        {
            get { return _errorState; }
            set { SetProperty(ref _errorState, value, "ErrorState"); }
        }

        private string _errorCode;
        public string ErrorCode
        {
            get { return _errorCode; }
            set { SetProperty(ref _errorCode, value, "ErrorCode"); }
        }

        private string _albumId;
        public string AlbumId
        {
            get { return _albumId; }
            set { SetProperty(ref _albumId, value, "AlbumId"); }
        }

        private string _albumName;
        public string AlbumName
        {
            get { return _albumName; }
            set { SetProperty(ref _albumName, value, "AlbumName"); }
        }

        private string _artistId;
        public string ArtistId
        {
            get { return _artistId; }
            set { SetProperty(ref _artistId, value, "ArtistId"); }
        }

        private string _artistName;
        public string ArtistName
        {
            get { return _artistName; }
            set { SetProperty(ref _artistName, value, "ArtistName"); }
        }

        private System.Uri _artwork;
        public System.Uri Artwork
        {
            get { return _artwork; }
            set { SetProperty(ref _artwork, value, "Artwork"); }
        }

        private System.Uri _artworkForNextTrack;
        public System.Uri ArtworkForNextTrack
        {
            get { return _artworkForNextTrack; }
            set { SetProperty(ref _artworkForNextTrack, value, "ArtworkForNextTrack"); }
        }

        private TimeSpan _duration;
        public TimeSpan Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value, "Duration"); }
        }

        private string _genreName;
        public string GenreName
        {
            get { return _genreName; }
            set { SetProperty(ref _genreName, value, "GenreName"); }
        }

        private bool _isLoaded;
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { SetProperty(ref _isLoaded, value, "IsLoaded"); }
        }

        private bool _isPlayMe;
        public bool IsPlayMe
        {
            get { return _isPlayMe; }
            set { SetProperty(ref _isPlayMe, value, "IsPlayMe"); }
        }

        private bool _isStreaming;
        public bool IsStreaming
        {
            get { return _isStreaming; }
            set { SetProperty(ref _isStreaming, value, "IsStreaming"); }
        }

        private bool _parentalAdvisory;
        public bool ParentalAdvisory
        {
            get { return _parentalAdvisory; }
            set { SetProperty(ref _parentalAdvisory, value, "ParentalAdvisory"); }
        }

        private TimeSpan _playPosition;
        public TimeSpan PlayPosition
        {
            get { return _playPosition; }
            // Skips SetProperty, so no property-changed notification is raised for this property.
            // Listeners get the new position in the event args instead.
            set
            {
                _playPosition = value;
                PlayPositionChanged.SafeInvoke(this, new PlayerDetailsPositionEventArgs(value));
            }
        }

        private PlayerState _playerState;
        public PlayerState PlayerState
        {
            get { return _playerState; }
            set { SetProperty(ref _playerState, value, "PlayerState"); }
        }

        private float _level1;
        public float Level1
        {
            // Reads zero unless the player is Playing, but keeps the stored value. For example,
            // setting Level1 to 0.7 while Paused reads 0, and once PlayerState becomes Playing it
            // reads 0.7.
            get { return (_playerState == PlayerState.Playing) ? _level1 : 0; }
            set { SetProperty(ref _level1, value, "Level1"); }
        }

        private float _level2;
        public float Level2
        {
            get { return (_playerState == PlayerState.Playing) ? _level2 : 0; }
            set { SetProperty(ref _level2, value, "Level2"); }
        }

        private float _level3;
        public float Level3
        {
            get { return (_playerState == PlayerState.Playing) ? _level3 : 0; }
            set { SetProperty(ref _level3, value, "Level3"); }
        }

        private string _playlistName;
        public string PlaylistName
        {
            get { return _playlistName; }
            set { SetProperty(ref _playlistName, value, "PlaylistName"); }
        }

        private bool _isSkipforwardRestricted;
        public bool IsSkipforwardRestricted
        {
            get { return _isSkipforwardRestricted; }
            set { SetProperty(ref _isSkipforwardRestricted, value, "IsSkipforwardRestricted"); }
        }

        private bool _isPreReleaseContent;
        public bool IsPreReleaseContent
        {
            get { return _isPreReleaseContent; }
            set { SetProperty(ref _isPreReleaseContent, value, "IsPreReleaseContent"); }
        }

        private bool _showThumbs;
        public bool ShowThumbs
        {
            get { return _showThumbs; }
            set { SetProperty(ref _showThumbs, value, "ShowThumbs"); }
        }

        private int _allowedSkips;
        public int AllowedSkips
        {
            get { return _allowedSkips; }
            set { SetProperty(ref _allowedSkips, value, "AllowedSkips"); }
        }

        private int _skipsRemaining;
        public int SkipsRemaining
        {
            get { return _skipsRemaining; }
            set { SetProperty(ref _skipsRemaining, value, "SkipsRemaining"); }
        }

        private int _bpm;
        public int Bpm
        {
            get { return _bpm; }
            set { SetProperty(ref _bpm, value, "Bpm"); }
        }

        private string _songId;
        public string SongId
        {
            get { return _songId; }
            set { SetProperty(ref _songId, value, "SongId"); }
        }

        private string _songName;
        public string SongName
        {
            get { return _songName; }
            set { SetProperty(ref _songName, value, "SongName"); }
        }

        private string _playSessionId;
        public string PlaySessionId
        {
            get { return _playSessionId; }
            set { SetProperty(ref _playSessionId, value, "PlaySessionId"); }
        }

        private VastAd _advert;
        [JsonConverter(typeof(VastAdJsonConverter))]
        public VastAd Advert
        {
            get { return _advert; }
            set { SetProperty(ref _advert, value, "Advert"); }
        }

        private Nokia.Music.Types.Product _product; 
        [JsonConverter(typeof(ProductJsonConverter))]
        public Nokia.Music.Types.Product Product
        {
            get { return _product; }
            // Assigned directly, with no change notification, unlike the other properties.
            set { _product = value; }
        }

        private SoundQuality _quality;
        public SoundQuality Quality
        {
            get { return _quality; }
            set { SetProperty(ref _quality, value, "Quality"); }
        }

        private bool _isSkipbackEnabled;
        public bool IsSkipbackEnabled
        {
            get { return _isSkipbackEnabled; }
            set { SetProperty(ref _isSkipbackEnabled, value, "IsSkipbackEnabled"); }
        }

        private bool _hasNext;
        public bool HasNext
        {
            get { return _hasNext; }
            set { SetProperty(ref _hasNext, value, "HasNext"); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the track fields to defaults. Strings become empty rather than null, the state
        /// becomes Closed and Quality becomes High. GenreName, ParentalAdvisory,
        /// IsSkipforwardRestricted, AllowedSkips, SkipsRemaining and Product keep their values, and
        /// Changed is not raised.
        /// </summary>
        public void Clear()
        {
            IsLoaded = false;
            PlaylistName = String.Empty;
            ArtistName = String.Empty;
            ArtistId = String.Empty;
            SongName = String.Empty;
            SongId = String.Empty;
            AlbumName = String.Empty;
            AlbumId = String.Empty;
            IsStreaming = false;
            IsPreReleaseContent = false;
            ShowThumbs = false;
            IsPlayMe = false;
            // Goes through the PlayPosition setter, so PlayPositionChanged fires with zero.
            PlayPosition = TimeSpan.Zero;
            Duration = TimeSpan.Zero;
            Artwork = null;
            ArtworkForNextTrack = null;
            ErrorCode = string.Empty;
            PlayerState = PlayerState.Closed;
            ErrorState = ErrorState.None;
            PlaySessionId = String.Empty;
            Advert = null;
            Quality = SoundQuality.High;
            IsSkipbackEnabled = false;
            HasNext = false;

            // The getters already read zero once the state is Closed; these lines also clear the
            // stored values.
            Level1 = 0;
            Level2 = 0;
            Level3 = 0;
            Bpm = 0;
        }

        /// <summary>
        /// Parses into a separate instance so that this object's fields stay untouched. The Changed
        /// raised by that Parse goes to the temporary object, which has no subscribers.
        /// </summary>
        public void TrackArtworkUpdated(string json)
        {
            var details = new PlayerDetails();
            details.Parse(json);
            TrackArtworkUpdated(details);
        }

        /// <summary>
        /// Only ArtworkForNextTrack is read from the supplied details; everything else is ignored.
        /// </summary>
        public void TrackArtworkUpdated(IPlayerDetails playerDetails)
        {
            if (NextTrackArtworkUpdated != null)
            {
                NextTrackArtworkUpdated(playerDetails.ArtworkForNextTrack);
            }
        }

        public void SwappedToOfflineMix()
        {
            if (AutomaticallySwappedToOfflineMix != null)
            {
                AutomaticallySwappedToOfflineMix();
            }
        }

        /// <summary>
        /// JObject.Parse throws unless the text is a JSON object. Keys with no matching property
        /// are skipped, and properties missing from the JSON keep their current values. If a
        /// conversion throws partway through, the keys already applied stay set and Changed is not
        /// raised.
        /// </summary>
        public void Parse(string json)
        {
            var data = JObject.Parse(json);
            foreach (var x in data)
            {
                var key = x.Key;
                var prop = Properties.SingleOrDefault(p => p.Name == key);
                if (prop == null)
                {
                    continue;
                }

                SetPropertyValue(x, prop);
            }

            RaiseUpdate();
        }

        private void SetPropertyValue(KeyValuePair<string, JToken> data, PropertyInfo prop)
        {
            object value = null;
            // Advert and Product are only built when the token has children. An empty object or
            // JSON null leaves the value null, which clears the property.
            if (prop.PropertyType == typeof(VastAd))
            {
                if (data.Value.HasValues)
                {
                    value = VastAd.FromJToken(data.Value);
                }
            }
            else if (prop.PropertyType == typeof(Nokia.Music.Types.Product))
            {
                if (data.Value.HasValues)
                {
                    // The token is re-serialised to compact text and deserialised as a whole
                    // Product.
                    value = JsonConvert.DeserializeObject<Nokia.Music.Types.Product>(data.Value.ToString(Formatting.None));
                }
            }
            else
            {
                // Every other type is expected to be a scalar token. Strings and bools pass
                // through as the raw value.
                var jval = data.Value.Value<JValue>();
                value = jval.Value;
                // Json.NET boxes JSON integers as long, so the value is unboxed as long and then
                // narrowed. For example, "Bpm": 120 gives a boxed long 120, then the int 120.
                if (prop.PropertyType == typeof(int))
                {
                    value = (int)(long)jval.Value; //Must be convert to long first in order to perform unbox.
                }
                else if (prop.PropertyType == typeof(PlayerState))
                {
                    // Enums are read from their numeric value. For example, "PlayerState": 2
                    // becomes (PlayerState)2; a name string would fail the cast.
                    value = (PlayerState)(int)(long)jval.Value;
                }
                else if (prop.PropertyType == typeof(SoundQuality))
                {
                    value = (SoundQuality)(int)(long)jval.Value;
                }
                else if (prop.PropertyType == typeof(ErrorState))
                {
                    value = (ErrorState)(int)(long)jval.Value;
                }
                else if (prop.PropertyType == typeof(float))
                {
                    // Accepts a JSON number or a numeric string. For example, 0.5 or "0.5" both
                    // become 0.5f, read with the invariant culture.
                    value = Convert.ToSingle(jval.Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (prop.PropertyType == typeof(TimeSpan))
                {
                    // Expects text such as "00:03:25". A non-string or unparsable value leaves
                    // time as TimeSpan.Zero.
                    TimeSpan.TryParse(value as string, System.Globalization.CultureInfo.InvariantCulture, out var time);
                    value = time;
                }
                else if (prop.PropertyType == typeof(Uri))
                {
                    if (!Uri.TryCreate(value as string, UriKind.Relative, out var uri))
                    {
                        Uri.TryCreate(value as string, UriKind.RelativeOrAbsolute, out uri);
                    }
                    value = uri;
                }
            }
            // Assigns through the property setter, so each key raises its own notification, and a
            // PlayPosition key raises PlayPositionChanged.
            prop.SetValue(this, value);
        }

        public void RaiseUpdate()
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null to invoke.
            var onChanged = Changed;
            if (onChanged != null)
            {
                onChanged(this);
            }
        }

        public string Serialise()
        {
            // Json.NET reads the public getters. Level1 to Level3 are therefore written as 0
            // unless the player is Playing, and Advert and Product go through their converters.
            return JsonConvert.SerializeObject(this);
        }

        public IPlayerDetails Clone()
        {
            // A shallow copy: Uri, VastAd and Product references are shared with the original. The
            // event backing fields are copied too, so the clone starts with the same subscribers.
            return MemberwiseClone() as IPlayerDetails;
        }

        #endregion Methods
    }
}
