// Stand-in for android.media.MediaDescription.
using Android.Graphics;
using Android.OS;

namespace Android.Media
{
    public class MediaDescription : Java.Lang.Object
    {
        public string MediaId { get; private set; }

        public string Title { get; private set; }

        public string Subtitle { get; private set; }

        public string Description { get; private set; }

        public Android.Net.Uri IconUri { get; private set; }

        public Bitmap IconBitmap { get; private set; }

        public Bundle Extras { get; private set; }

        public override string ToString()
        {
            return Title;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly MediaDescription _description = new MediaDescription();

            public Builder SetMediaId(string mediaId) { _description.MediaId = mediaId; return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) { _description.Title = title?.ToString(); return this; }
            public Builder SetTitle(string title) { _description.Title = title; return this; }
            public Builder SetSubtitle(Java.Lang.ICharSequence subtitle) { _description.Subtitle = subtitle?.ToString(); return this; }
            public Builder SetSubtitle(string subtitle) { _description.Subtitle = subtitle; return this; }
            public Builder SetDescription(Java.Lang.ICharSequence description) { _description.Description = description?.ToString(); return this; }
            public Builder SetDescription(string description) { _description.Description = description; return this; }
            public Builder SetIconUri(Android.Net.Uri iconUri) { _description.IconUri = iconUri; return this; }
            public Builder SetIconBitmap(Bitmap icon) { _description.IconBitmap = icon; return this; }
            public Builder SetExtras(Bundle extras) { _description.Extras = extras; return this; }

            public MediaDescription Build()
            {
                return _description;
            }
        }
    }
}
