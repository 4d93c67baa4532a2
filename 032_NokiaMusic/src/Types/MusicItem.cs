using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Types
{
    /// <summary>
    /// What every catalogue item has: an id, a name and its thumbnails.
    /// </summary>
    public abstract class MusicItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public Uri Thumb50Uri { get; set; }

        public Uri Thumb100Uri { get; set; }

        public Uri Thumb200Uri { get; set; }

        public Uri Thumb320Uri { get; set; }

        /// <summary>
        /// Every size of the item's artwork the service sent (with its focal point), null when it
        /// sent none.
        /// </summary>
        public ThumbnailSet ThumbnailSet { get; set; }

        /// <summary>
        /// Reads the thumbnail set {"50x50": uri, "100x100": uri, "200x200": uri, "320x320": uri};
        /// a missing size gives null.
        /// </summary>
        internal static void ExtractThumbs(JToken thumbnails, out Uri thumb50Uri, out Uri thumb100Uri, out Uri thumb200Uri, out Uri thumb320Uri)
        {
            thumb50Uri = ParseHelper.ParseUri(ParseHelper.GetString(thumbnails, "50x50"));
            thumb100Uri = ParseHelper.ParseUri(ParseHelper.GetString(thumbnails, "100x100"));
            thumb200Uri = ParseHelper.ParseUri(ParseHelper.GetString(thumbnails, "200x200"));
            thumb320Uri = ParseHelper.ParseUri(ParseHelper.GetString(thumbnails, "320x320"));
        }

        internal void ReadCommon(JToken item)
        {
            this.Id = item.Value<string>("id");
            this.Name = item.Value<string>("name");
            Uri t50, t100, t200, t320;
            ExtractThumbs(item["thumbnails"], out t50, out t100, out t200, out t320);
            this.Thumb50Uri = t50;
            this.Thumb100Uri = t100;
            this.Thumb200Uri = t200;
            this.Thumb320Uri = t320;
            this.ThumbnailSet = ThumbnailSet.FromJToken(item["thumbnails"]);
        }

        internal void WriteCommon(JObject json, bool withThumbs)
        {
            if (this.Id != null)
            {
                json.Add("id", this.Id);
            }

            if (this.Name != null)
            {
                json.Add("name", this.Name);
            }

            if (withThumbs)
            {
                // The full set (640 size, focal point) is kept when the service sent one.
                var thumbs = this.ThumbnailSet != null ? this.ThumbnailSet.ToJToken() : new JObject();
                AddUri(thumbs, "50x50", this.Thumb50Uri);
                AddUri(thumbs, "100x100", this.Thumb100Uri);
                AddUri(thumbs, "200x200", this.Thumb200Uri);
                AddUri(thumbs, "320x320", this.Thumb320Uri);
                if (thumbs.Count > 0)
                {
                    json.Add("thumbnails", thumbs);
                }
            }
        }

        private static void AddUri(JObject json, string name, Uri uri)
        {
            if (uri != null)
            {
                json[name] = uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;
            }
        }

        public override string ToString()
        {
            return this.Name ?? this.Id ?? base.ToString();
        }
    }
}
