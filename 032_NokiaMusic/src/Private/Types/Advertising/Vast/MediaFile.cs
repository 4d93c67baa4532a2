/*
 * Parses VAST media file entries from JSON into typed objects. FromJArray passes each array
 * element through FromJToken, and a missing array gives an empty array.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class MediaFile
    {
        public int Bitrate { get; private set; }

        public DeliveryType DeliveryType { get; private set; }

        public string Height { get; private set; }

        public string Width { get; private set; }

        public string Id { get; private set; }

        public bool MaintainAspectRatio { get; private set; }

        public bool Scalable { get; private set; }

        public string MimeType { get; private set; }

        public Uri Value { get; private set; }

        public static MediaFile[] FromJArray(JArray mediaFiles)
        {
            if (mediaFiles != null)
            {
                return mediaFiles.Select<JToken, MediaFile>(MediaFile.FromJToken).ToArray();
            }

            return new MediaFile[0];
        }

        public static MediaFile FromJToken(JToken mediaFile)
        {
            if (mediaFile != null)
            {
                // A missing bitrate gives 0, missing flags give false, and Height and Width stay
                // as the raw strings. Only the exact text "streaming" maps to Streaming; anything
                // else, including a missing value or "Streaming", maps to Progressive. The value
                // URL must be absolute: a relative string such as "ads/clip.mp4" makes new Uri
                // throw UriFormatException, whereas CommonAd uses TryCreate and gets null instead.
                return new MediaFile
                {
                    Bitrate = mediaFile.Value<int>("bitrate"),
                    DeliveryType = mediaFile.Value<string>("delivery") == "streaming" ? DeliveryType.Streaming : DeliveryType.Progressive,
                    Height = mediaFile.Value<string>("height"),
                    Width = mediaFile.Value<string>("width"),
                    Id = mediaFile.Value<string>("id"),
                    MaintainAspectRatio = mediaFile.Value<bool>("maintainaspectratio"),
                    Scalable = mediaFile.Value<bool>("scalable"),
                    MimeType = mediaFile.Value<string>("type"),
                    Value = mediaFile.Value<string>("value") == null ? null : new Uri(mediaFile.Value<string>("value"), UriKind.Absolute)
                };
            }

            return null;
        }
    }
}
