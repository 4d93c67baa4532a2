// Stand-in for the support library's MediaMetadataCompat (the metadata the media session publishes).
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Support.V4.Media
{
    public class MediaMetadataCompat : Java.Lang.Object
    {
        public const string MetadataKeyTitle = "android.media.metadata.TITLE";
        public const string MetadataKeyArtist = "android.media.metadata.ARTIST";
        public const string MetadataKeyAlbum = "android.media.metadata.ALBUM";
        public const string MetadataKeyAlbumArtist = "android.media.metadata.ALBUM_ARTIST";
        public const string MetadataKeyDuration = "android.media.metadata.DURATION";
        public const string MetadataKeyArt = "android.media.metadata.ART";
        public const string MetadataKeyAlbumArt = "android.media.metadata.ALBUM_ART";
        public const string MetadataKeyDisplayIcon = "android.media.metadata.DISPLAY_ICON";
        public const string MetadataKeyMediaId = "android.media.metadata.MEDIA_ID";

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public string GetString(string key)
        {
            return _values.TryGetValue(key, out var value) ? value as string : null;
        }

        public long GetLong(string key)
        {
            return _values.TryGetValue(key, out var value) && value is long l ? l : 0;
        }

        public override string ToString()
        {
            return GetString(MetadataKeyTitle) + " — " + GetString(MetadataKeyArtist);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly MediaMetadataCompat _metadata = new MediaMetadataCompat();

            public Builder PutString(string key, string value) { _metadata._values[key] = value; return this; }
            public Builder PutLong(string key, long value) { _metadata._values[key] = value; return this; }
            public Builder PutBitmap(string key, Bitmap value) { _metadata._values[key] = value; return this; }
            public Builder PutText(string key, Java.Lang.ICharSequence value) { _metadata._values[key] = value?.ToString(); return this; }

            public MediaMetadataCompat Build()
            {
                return _metadata;
            }
        }
    }
}
