using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// A playlist of the phone's collection whose songs and length are loaded only on first access.
    /// </summary>
    public class Playlist : IPlaylist, IEquatable<IPlaylist>
    {
        private readonly Lazy<IList<ISong>> songCollection;

        private readonly Lazy<TimeSpan> duration;

        private readonly string name;

        internal Playlist(ulong id, Lazy<IList<ISong>> songCollection, Lazy<TimeSpan> duration, string name)
        {
            this.Id = id;
            this.songCollection = songCollection;
            this.duration = duration;
            this.name = name;
        }

        public TimeSpan Duration
        {
            get { return this.duration.Value; }
        }

        public ulong Id { get; set; }

        public string Name
        {
            get { return this.name; }
        }

        public IList<ISong> Songs
        {
            get { return this.songCollection.Value; }
        }

        public bool Equals(IPlaylist other)
        {
            return other != null && other.Id == this.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IPlaylist);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
}
