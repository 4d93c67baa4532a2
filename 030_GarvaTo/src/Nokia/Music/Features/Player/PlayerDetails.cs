namespace Nokia.Music.Features.Player
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Extensions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types.Advertising.Vast;

    /// <summary>
    /// The positional information relating to the currently playing media
    /// </summary>
    public sealed class PlayerDetails : NotifyPropertyChangedBase, IPlayerDetails
    {
        /// <summary>
        /// Built once per type. GetRuntimeProperties also includes inherited and non-public
        /// properties, and Parse matches JSON keys against all of them by name.
        /// </summary>
        private static readonly IList<PropertyInfo> Properties =
            typeof(PlayerDetails).GetRuntimeProperties().ToList();

        private string _albumId;
        private string _albumName;
        private string _artistId;
        private string _artistName;
        private Uri _artwork;
        private TimeSpan _duration;
        private string _genreName;
        private bool _isLoaded;
        private bool _isPlayMe;
        private bool _isStreaming;
        private bool _parentalAdvisory;
        private TimeSpan _playPosition;
        private PlayerState _playerState;
        private string _playlistName;
        private bool _showThumbs;
        private string _songId;
        private string _songName;
        private ErrorState _errorState;
        private string _errorCode;
        private bool _isSkipRestricted;
        private int _allowedSkips;
        private string _playSessionId;
        private VastAd _advert;
        private SoundQuality _quality;

        /// <summary>
        /// Occurs whenever the PlayPosition property changes
        /// </summary>
        public event EventHandler<PlayerDetailsPostionEventArgs> PlayPositionChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerDetails"/> class.
        /// </summary>
        /// <param name="dispatch">The UI dispatcher</param>
        public PlayerDetails(IDispatcher dispatch) : base(dispatch)
        {
        }

        /// <summary>
        /// Notifies clients that a property value has changed
        /// </summary>
        public event Action<IPlayerDetails> Changed;

        public ErrorState ErrorState
        {
            get { return this._errorState; }
            set
            {
                this.SetProperty(ref this._errorState, value);
            }
        }

        public string ErrorCode
        {
            get { return this._errorCode; }
            set
            {
                this.SetProperty(ref this._errorCode, value);
            }
        }

        /// <summary>
        /// Gets or sets the current song's album id
        /// </summary>
        public string AlbumId
        {
            get
            {
                return this._albumId;
            }

            set
            {
                this.SetProperty(ref this._albumId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the current song's album
        /// </summary>
        public string AlbumName
        {
            get
            {
                return this._albumName;
            }

            set
            {
                this.SetProperty(ref this._albumName, value);
            }
        }

        /// <summary>
        /// Gets or sets the current song's artist id
        /// </summary>
        public string ArtistId
        {
            get
            {
                return this._artistId;
            }

            set
            {
                this.SetProperty(ref this._artistId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the current song's artist
        /// </summary>
        public string ArtistName
        {
            get
            {
                return this._artistName;
            }

            set
            {
                this.SetProperty(ref this._artistName, value);
            }
        }

        /// <summary>
        ///   Gets or sets the URI of the current song's artwork
        /// </summary>
        public Uri Artwork
        {
            get
            {
                return this._artwork;
            }

            set
            {
                this.SetProperty(ref this._artwork, value);
            }
        }

        /// <summary>
        /// Gets or sets the duration of the playing media
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return this._duration;
            }

            set
            {
                this.SetProperty(ref this._duration, value);
            }
        }

        /// <summary>
        /// Gets or sets genre name of the current song
        /// </summary>
        public string GenreName
        {
            get
            {
                return this._genreName;
            }

            set
            {
                this.SetProperty(ref this._genreName, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that the playlist has been loaded
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return this._isLoaded;
            }

            set
            {
                // Changed is raised only when IsLoaded actually changes to false, not when it
                // becomes true.
                if (this.SetProperty(ref this._isLoaded, value))
                {
                    var evt = this.Changed;
                    if (value == false && evt != null)
                    {
                        evt.Invoke(this);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current song is playme.
        /// </summary>
        public bool IsPlayMe
        {
            get
            {
                return this._isPlayMe;
            }

            set
            {
                this.SetProperty(ref this._isPlayMe, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current song is streaming.
        /// </summary>
        public bool IsStreaming
        {
            get
            {
                return this._isStreaming;
            }

            set
            {
                this.SetProperty(ref this._isStreaming, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the currently playing content has a parental advisory rating.
        /// </summary>
        public bool ParentalAdvisory
        {
            get
            {
                return this._parentalAdvisory;
            }

            set
            {
                this.SetProperty(ref this._parentalAdvisory, value);
            }
        }

        /// <summary>
        /// Gets or sets the position of the current track
        /// </summary>
        public TimeSpan PlayPosition
        {
            get
            {
                return this._playPosition;
            }

            set
            {
                // Bypasses SetProperty, so no PropertyChanged is raised, and PlayPositionChanged
                // fires on every set even when the value is unchanged.
                _playPosition = value;

                // don't care about dispatch, because: 1) in the service context it is automatically dispatched
                // 2) on wp thread getting/setting isn't allowed
                this.PlayPositionChanged.SafeInvoke(this, new PlayerDetailsPostionEventArgs(value));
            }
        }

        /// <summary>
        /// Gets or sets the state of the player
        /// </summary>
        public PlayerState PlayerState
        {
            get
            {
                return this._playerState;
            }

            set
            {
                this.SetProperty(ref this._playerState, value);
            }
        }

        /// <summary>
        /// Gets is a skip on the current song is restricted.
        /// </summary>
        public bool IsSkipRestricted
        {
            get
            {
                return this._isSkipRestricted;
            }
            set
            {
                this.SetProperty(ref this._isSkipRestricted, value);
            }
        }

        /// <summary>
        /// Gets the skips left on the current song.
        /// </summary>
        public int AllowedSkips
        {
            get
            {
                return this._allowedSkips;
            }
            set
            {
                this.SetProperty(ref this._allowedSkips, value);
            }
        }

        /// <summary>
        /// Gets or sets the current play session.
        /// </summary>
        public string PlaySessionId
        {
            get
            {
                return this._playSessionId;
            }
            set
            {
                this.SetProperty(ref this._playSessionId, value);
            }
        }

        /// <summary>
        /// Gets or sets the playlist name
        /// </summary>
        public string PlaylistName
        {
            get
            {
                return this._playlistName;
            }

            set
            {
                this.SetProperty(ref this._playlistName, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show thumbs].
        /// </summary>
        /// <value><c>true</c> if [show thumbs]; otherwise, <c>false</c>.</value>
        public bool ShowThumbs
        {
            get
            {
                return this._showThumbs;
            }

            set
            {
                this.SetProperty(ref this._showThumbs, value);
            }
        }

        /// <summary>
        /// Gets or sets the current song's id
        /// </summary>
        public string SongId
        {
            get
            {
                return this._songId;
            }

            set
            {
                this.SetProperty(ref this._songId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the current song
        /// </summary>
        public string SongName
        {
            get
            {
                return this._songName;
            }

            set
            {
                this.SetProperty(ref this._songName, value);
            }
        }

        /// <summary>
        /// Gets the advert currently being played/shown
        /// </summary>
        public VastAd Advert
        {
            get { return this._advert; }
            set
            {
                this.SetProperty(ref this._advert, value);
            }
        }

        /// <summary>
        /// Gets or sets the Sound Quality used for the playing track
        /// </summary>
        public SoundQuality Quality
        {
            get { return this._quality; }
            set
            {
                this.SetProperty(ref this._quality, value);
            }
        }

        /// <summary>
        /// Clear all properties and set a player error
        /// </summary>
        public void Clear()
        {
            // Set first, so Changed fires before the other fields reset, and listeners still see
            // the previous song's values.
            this.IsLoaded = false;
            this.PlaylistName = string.Empty;
            this.ArtistName = string.Empty;
            this.ArtistId = string.Empty;
            this.SongName = string.Empty;
            this.SongId = string.Empty;
            this.AlbumName = string.Empty;
            this.AlbumId = string.Empty;
            this.IsStreaming = false;
            this.ShowThumbs = false;
            this.IsPlayMe = false;
            // Always raises PlayPositionChanged, even if the position was already zero.
            this.PlayPosition = TimeSpan.Zero;
            this.Duration = TimeSpan.Zero;
            this.Artwork = null;
            this.ErrorCode = string.Empty;            
            this.PlayerState = PlayerState.Closed;
            this.ErrorState = ErrorState.None;
            this.PlaySessionId = string.Empty;
            this.Advert = null;
            this.Quality = SoundQuality.Auto;
        }

        /// <summary>
        /// Parses the specified JSON data
        /// </summary>
        /// <param name="json">The json.</param>
        public void Parse(string json)
        {
            // Throws on malformed JSON or when the top-level value is not an object.
            var reader = JObject.Parse(json);

            PropertyInfo prop;
            foreach (var item in reader)
            {
                string key = item.Key;
                // Unknown keys are skipped. SingleOrDefault throws if two runtime properties share
                // the key's name.
                prop = Properties.SingleOrDefault(x => x.Name == key);
                if (prop != null)
                {
                    this.SetPropertyValue(item, prop);
                }
            }

            // Raised once after all keys are applied, even if no key matched a property.
            var evt = this.Changed;
            if (evt != null)
            {
                evt.Invoke(this);
            }
        }

        public string TakeChangeSet()
        {
            // Serializes every public property, not only changed ones. The names Json.NET writes
            // are the keys Parse matches, and enums go out as integers, which Parse reads back as
            // long.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// makes a shallow copy of the object
        /// </summary>
        public IPlayerDetailsBase Clone()
        {
            // Reference fields such as Artwork and Advert are shared with the copy, and the event
            // delegates are copied, so the clone notifies the same subscribers.
            return base.MemberwiseClone() as IPlayerDetailsBase;
        }

        /// <summary>
        /// Sets the type converted property value
        /// </summary>
        /// <param name="data">The property data.</param>
        /// <param name="prop">The property info.</param>
        private void SetPropertyValue(KeyValuePair<string, JToken> data, PropertyInfo prop)
        {
            object propValue = null;

            if (prop.PropertyType == typeof(VastAd))
            {
                // An empty object or null token leaves the advert null.
                if (data.Value.HasValues)
                {
                    propValue = VastAd.FromJToken(data.Value);
                }
            }
            else
            {
                var valueProperty = data.Value.Value<JValue>();
                // The raw payload of the token: a string, bool, long, double or null.
                propValue = valueProperty.Value;

                if (prop.PropertyType == typeof(int))
                {
                    // Json.NET stores JSON integers as long, so the value is unboxed as long
                    // before narrowing; unboxing straight to int would throw. A null or
                    // non-integer value throws here.
                    propValue = (int)(long)valueProperty.Value;
                }
                else if (prop.PropertyType == typeof(PlayerState))
                {
                    // Expects the integer enum form; a string name throws. No range check is made,
                    // so an undefined number becomes an undefined enum value.
                    propValue = (PlayerState)(int)(long)valueProperty.Value;
                }
                else if (prop.PropertyType ==  typeof(SoundQuality))
                {
                    propValue = (SoundQuality)(int)(long)valueProperty.Value;
                }
                else if (prop.PropertyType == typeof(ErrorState))
                {
                    propValue = (ErrorState)(int)(long)valueProperty.Value;
                }
                else if (prop.PropertyType == typeof(TimeSpan))
                {
                    TimeSpan parsed;
                    // The result is ignored, so a null or unparseable string becomes
                    // TimeSpan.Zero. "00:03:25" gives 3 minutes 25 seconds.
                    TimeSpan.TryParse(propValue as string, CultureInfo.InvariantCulture, out parsed);
                    propValue = parsed;
                }
                else if (prop.PropertyType == typeof(Uri))
                {
                    Uri parsed;
                    // Relative is tried first; an absolute address fails it and is then read by
                    // RelativeOrAbsolute. A null string leaves the Uri null.
                    if (!Uri.TryCreate(propValue as string, UriKind.Relative, out parsed))
                    {
                        Uri.TryCreate(propValue as string, UriKind.RelativeOrAbsolute, out parsed);
                    }

                    propValue = parsed;
                }
            }

            // Goes through the public setter, so notifications and the IsLoaded side effect fire
            // per key in JSON key order. A property without a setter throws here.
            prop.SetValue(this, propValue);
        }
    }
}
