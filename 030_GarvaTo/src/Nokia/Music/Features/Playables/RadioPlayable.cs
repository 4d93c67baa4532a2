/*
 * Models a playable whose data is a seed collection, with streaming and offline flags, five
 * thumbnail URIs, a share id and a description. It can be built from plain values or from JSON.
 * The overrides split it into two parts for the base class: BuildAttributes and ParseAttributes
 * write and read the same keys, and BuildData and ParseData round-trip the seed collection.
 * BuildEqualityAttributes supplies only the streaming flag and share id.
 */
namespace Nokia.Music.Features.Playables
{
    using Extensions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Types;
    using System;

    public sealed class RadioPlayable : Playable<SeedCollection>
    {
        /// <summary>
        /// BuildAttributes and ParseAttributes share these key names, so changing one stops JSON
        /// written under the old key from being read back.
        /// </summary>
        private const string IsStreamingKey = "IsStreaming";
        /// <summary>
        /// The stored key says offline mode while the property is IsOfflineDownload, and both refer
        /// to the same flag.
        /// </summary>
        private const string IsOfflineModeKey = "IsOfflineMode";
        private const string Thumb50UriKey = "Thumb50Uri";
        private const string Thumb100UriKey = "Thumb100Uri";
        private const string Thumb200UriKey = "Thumb200Uri";
        private const string Thumb320UriKey = "Thumb320Uri";
        private const string Thumb640UriKey = "Thumb640Uri";
        private const string ShareIdKey = "ShareId";
        private const string DescriptionKey = "Description";
        /// <summary>
        /// Static and created on the first SafeUriCreate call, then reused by every instance.
        /// </summary>
        private static Func<object, string> toStringConverter;

        /// <summary>
        /// Sets each property straight from its argument, with no checking, so thumbnail URIs
        /// passed here may be null or relative, unlike those parsed from JSON.
        /// </summary>
        public RadioPlayable(string name, SeedCollection seedCollection, 
                             bool isStreaming, bool isOfflineMode, 
                             Uri thumb50, Uri thumb100, Uri thumb200,
							 Uri thumb320, Uri thumb640, string shareId,
                             string description)
            : base(name)
        {
            this.IsOfflineDownload = isOfflineMode;
            this.IsStreaming = isStreaming;
            this.Data = seedCollection;
            this.Thumb50Uri = thumb50;
            this.Thumb100Uri = thumb100;
            this.Thumb200Uri = thumb200;
            this.Thumb320Uri = thumb320;
            this.Thumb640Uri = thumb640;
            this.ShareId = shareId;
            this.Description = description;
        }

        public string Description
        {
            get;
            private set;
        }

        public string ShareId
        {
            get;
            private set;
        }

        /// <summary>
        /// The body is empty, so any property values must come from the base constructor.
        /// </summary>
        public RadioPlayable(JObject json)
            : base(json)
        {
        }

        public Uri Thumb50Uri
        {
            get;
            private set;
        }

        public Uri Thumb100Uri
        {
            get;
            private set;
        }

        public Uri Thumb200Uri
        {
            get;
            private set;
        }

        public Uri Thumb320Uri
        {
            get;
            private set;
        }

        public Uri Thumb640Uri
        {
            get;
            private set;
        }

        public bool IsStreaming
        {
            get;
            private set;
        }

        public bool IsOfflineDownload
        {
            get;
            private set;
        }

        protected override JObject BuildAttributes()
        {
            // Null strings and URIs become null JSON values, and a Uri is stored as a JValue that
            // later reads back through its string form.
            var obj = new JObject
            {
              {IsStreamingKey,    new JValue(this.IsStreaming)},
              {IsOfflineModeKey,  new JValue(this.IsOfflineDownload)},
              {Thumb50UriKey,     new JValue(this.Thumb50Uri)},
              {Thumb100UriKey,    new JValue(this.Thumb100Uri)},
              {Thumb200UriKey,    new JValue(this.Thumb200Uri)},
              {Thumb320UriKey,    new JValue(this.Thumb320Uri)},
              {Thumb640UriKey,    new JValue(this.Thumb640Uri)},
              {ShareIdKey,        new JValue(this.ShareId)},
              {DescriptionKey,    new JValue(this.Description)},
            };

            return obj;
        }

        protected override void ParseData(JObject json)
        {
            // The JSON is written out as compact text and parsed again, because
            // SeedCollection.Parse takes a string.
            this.Data = SeedCollection.Parse(json.ToString(Formatting.None));
        }

        protected override void ParseAttributes(Newtonsoft.Json.Linq.JObject json)
        {
            // Value<T> on a missing key returns the default, so absent flags read as false and
            // absent strings as null.
            this.IsStreaming = json.Value<bool>(IsStreamingKey);
            this.IsOfflineDownload = json.Value<bool>(IsOfflineModeKey);
            this.ShareId = json.Value<string>(ShareIdKey);
            this.Description = json.Value<string>(DescriptionKey);
            // Thumbnails are read as raw objects and converted by SafeUriCreate, which requires
            // absolute URIs.
            this.Thumb50Uri = SafeUriCreate(json.Value<object>(Thumb50UriKey), UriKind.Absolute);
            this.Thumb100Uri = SafeUriCreate(json.Value<object>(Thumb100UriKey), UriKind.Absolute);
            this.Thumb200Uri = SafeUriCreate(json.Value<object>(Thumb200UriKey), UriKind.Absolute);
            this.Thumb320Uri = SafeUriCreate(json.Value<object>(Thumb320UriKey), UriKind.Absolute);
            this.Thumb640Uri = SafeUriCreate(json.Value<object>(Thumb640UriKey), UriKind.Absolute);
        }

        private Uri SafeUriCreate(object jsonObj, UriKind uriKind)
        {
            if (toStringConverter == null)
            {
                toStringConverter = (object o) => o.ToString();
            }

            var uriString = jsonObj.NullOrValue(toStringConverter);
            // An empty string gives null. A relative path such as "img/a.png" throws
            // UriFormatException, because UriKind.Absolute rejects it.
            return string.IsNullOrEmpty(uriString) ? null : new Uri(uriString, uriKind);
        }

        protected override JObject BuildData()
        {
            // With no seed collection the data is an empty object, not null.
            var obj = new JObject();
            if (this.Data != null)
            {
                this.Data.WriteTo(obj, true);
            }

            return obj;
        }

        protected override JObject BuildEqualityAttributes()
        {
            // Only these two values are offered for equality, so playables that differ only in
            // thumbnails, description or offline flag match on these attributes.
            var obj = new JObject
            {
                  {IsStreamingKey, new JValue(this.IsStreaming)},
                  {ShareIdKey,     new JValue(this.ShareId)},
            };

            return obj;
        }
    }
}
