/*
 * Represents a library artist whose album and song lists load on first access. Its sort name drops
 * a leading "The ", and two artists are equal by reference, by Id or by exact name. GetHashCode
 * uses only the name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Library
{
    [CoverageExclude]
    public class Artist : IArtist, IEquatable<IArtist>
    {
        /// <summary>
        /// The factory supplied by the creator computes this on the first read of Albums, and the
        /// result is reused afterwards.
        /// </summary>
        private readonly Lazy<IList<IAlbum>> albumCollection;

        private readonly string name;

        private readonly Lazy<IList<ISong>> songCollection;

        /// <summary>
        /// Filled on the first read of SortName and reused afterwards.
        /// </summary>
        private string sortName;

        internal Artist(
            ulong artistId,
            Lazy<IList<IAlbum>> albumCollection,
            Lazy<IList<ISong>> songCollection,
            string name)
        {
            Id = artistId;

            this.albumCollection = albumCollection;
            this.songCollection = songCollection;
            this.name = name;
        }

        public IList<IAlbum> Albums
        {
            get
            {
                return this.albumCollection.Value;
            }
        }

        public ulong Id { get; private set; }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public IList<ISong> Songs
        {
            get
            {
                return this.songCollection.Value;
            }
        }

        public string SortName
        {
            get
            {
                // Because of the ?? check, a null result from RemovePrefix is not cached and is
                // computed again on the next read.
                return this.sortName ?? (this.sortName = this.Name.RemovePrefix("The ", true));
            }
        }

        /// <summary>
        /// Checks the left side for null before calling Equals, so null == null is true and null ==
        /// artist is false without a NullReferenceException. This operator applies only when both
        /// operands are typed as Artist.
        /// </summary>
        public static bool operator ==(Artist first, Artist second)
        {
            if (ReferenceEquals(first, null))
            {
                return ReferenceEquals(second, null);
            }

            return first.Equals(second);
        }

        public static bool operator !=(Artist first, Artist second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Equal if same reference, same Id, or same Name compared
        /// ordinally and case-sensitively. Two artists with different Ids but the same name are
        /// therefore equal.
        /// </summary>
        public bool Equals(IArtist other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            // Any two artists with the same Id are equal whatever their names, and that includes
            // two artists that both have Id 0.
            if (this.Id == other.Id)
            {
                return true;
            }

            return String.Equals(this.Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IArtist;

            // A non-IArtist object becomes null in the cast, and Equals(IArtist) then returns
            // false.
            return obj != null && this.Equals(other);
        }

        public override int GetHashCode()
        {
            // Based on Name alone, so artists that are equal only by name hash alike.
            return this.Name == null ? 0 : this.Name.GetHashCode();
        }

        public override string ToString()
        {
            // An Id of 0 returns a fixed marker text in place of the type and the name.
            if (this.Id == 0)
            {
                return "_xnaArtist == null";
            }
            else
            {
                return
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Type: {0}, Name: {1}",
                        this.GetType().FullName,
                        this.Name);
            }
        }
    }
}
