// Stand-in for android.media.browse.MediaBrowser (only its MediaItem is used, by the car media service).
namespace Android.Media.Browse
{
    public class MediaBrowser : Java.Lang.Object
    {
        public class MediaItem : Java.Lang.Object
        {
            public MediaItem(MediaDescription description, MediaItemFlags flags)
            {
                Description = description;
                Flags = flags;
            }

            public MediaDescription Description { get; private set; }

            public MediaItemFlags Flags { get; private set; }

            public string MediaId
            {
                get { return Description?.MediaId; }
            }

            public bool IsPlayable
            {
                get { return (Flags & MediaItemFlags.Playable) != 0; }
            }

            public bool IsBrowsable
            {
                get { return (Flags & MediaItemFlags.Browsable) != 0; }
            }
        }
    }
}
