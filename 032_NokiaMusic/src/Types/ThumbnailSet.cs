using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// The artwork of an item in the sizes the service offers (50 to 640 pixels square), with its
    /// focal point where known.
    /// </summary>
    public sealed class ThumbnailSet
    {
        public Uri Thumb50Uri { get; set; }

        public Uri Thumb100Uri { get; set; }

        public Uri Thumb200Uri { get; set; }

        public Uri Thumb320Uri { get; set; }

        public Uri Thumb640Uri { get; set; }

        public ThumbnailFocalPoint FocalPoint { get; set; }

        /// <summary>
        /// Reads the set from the service's "thumbnails" object ("50x50", "100x100", ... keys).
        /// </summary>
        public static ThumbnailSet FromJToken(JToken thumbnails)
        {
            if (thumbnails == null || thumbnails.Type != JTokenType.Object)
            {
                return null;
            }

            ThumbnailSet set = new ThumbnailSet
            {
                Thumb50Uri = ReadUri(thumbnails, "50x50"),
                Thumb100Uri = ReadUri(thumbnails, "100x100"),
                Thumb200Uri = ReadUri(thumbnails, "200x200"),
                Thumb320Uri = ReadUri(thumbnails, "320x320"),
                Thumb640Uri = ReadUri(thumbnails, "640x640"),
            };
            JToken focal = thumbnails["focalpoint"];
            if (focal != null && focal.Type == JTokenType.Object)
            {
                set.FocalPoint = new ThumbnailFocalPoint(focal.Value<float>("x"), focal.Value<float>("y"));
            }

            return set;
        }

        public JObject ToJToken()
        {
            JObject json = new JObject();
            Write(json, "50x50", Thumb50Uri);
            Write(json, "100x100", Thumb100Uri);
            Write(json, "200x200", Thumb200Uri);
            Write(json, "320x320", Thumb320Uri);
            Write(json, "640x640", Thumb640Uri);
            if (FocalPoint != null)
            {
                json["focalpoint"] = new JObject { { "x", FocalPoint.X }, { "y", FocalPoint.Y } };
            }

            return json;
        }

        public string Serialise()
        {
            return ToJToken().ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Reads a set written by <see cref="Serialise"/> (or sent in the same form).
        /// </summary>
        public static ThumbnailSet Deserialise(string serialised)
        {
            return string.IsNullOrEmpty(serialised) ? null : FromJToken(JToken.Parse(serialised));
        }

        private static Uri ReadUri(JToken thumbnails, string key)
        {
            string value = thumbnails.Value<string>(key);
            Uri uri;
            return !string.IsNullOrEmpty(value) && Uri.TryCreate(value, UriKind.Absolute, out uri) ? uri : null;
        }

        private static void Write(JObject json, string key, Uri uri)
        {
            if (uri != null)
            {
                json[key] = uri.ToString();
            }
        }
    }
}
