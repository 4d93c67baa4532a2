/*
 * Represents a library genre the same way Artist represents an artist. Its album and song lists
 * load lazily, its sort name is cached without a leading "The ", equality is by reference, Id or
 * exact name, and the hash uses only the name. Unlike Artist, Id has a public setter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Library
{
    [CoverageExclude]
    public class Genre : IGenre, IEquatable<IGenre>
    {
        /// <summary>
        /// The supplied factory loads this on the first read of Albums, and the result is reused
        /// afterwards.
        /// </summary>
        private readonly Lazy<IList<IAlbum>> albumCollection;

        private readonly string name;

        private readonly Lazy<IList<ISong>> songCollection;

        private string sortName;

        internal Genre(ulong id, Lazy<IList<IAlbum>> albumCollection, Lazy<IList<ISong>> songCollection, string name)
        {
            this.Id = id;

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

        /// <summary>
        /// Because this can be set publicly, changing it changes which genres compare equal, while
        /// the hash, which is based on Name, stays the same.
        /// </summary>
        public ulong Id { get; set; }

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
                // Computed once and cached, although a null result from RemovePrefix is computed
                // again on each read.
                return this.sortName ?? (this.sortName = this.Name.RemovePrefix("The ", true));
            }
        }

        /// <summary>
        /// The null check on the left side makes null == null true and avoids calling Equals on a
        /// null reference. This operator applies only when both operands are typed as Genre.
        /// </summary>
        public static bool operator ==(Genre first, Genre second)
        {
            if (ReferenceEquals(first, null))
            {
                return ReferenceEquals(second, null);
            }

            return first.Equals(second);
        }

        public static bool operator !=(Genre first, Genre second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Equal if same reference, same Id, or same Name compared
        /// ordinally and case-sensitively.
        /// </summary>
        public bool Equals(IGenre other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            // Matching Ids decide equality before names are compared. For example, two genres with
            // Id 7 named "Jazz" and "Blues" are equal.
            if (this.Id == other.Id)
            {
                return true;
            }

            return String.Equals(this.Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IGenre;

            // A non-IGenre object casts to null, and Equals(IGenre) then returns false.
            return obj != null && this.Equals(other);
        }

        public override int GetHashCode()
        {
            // Based on Name alone, so genres that are equal only by name hash alike.
            return this.Name == null ? 0 : this.Name.GetHashCode();
        }

        public override string ToString()
        {
            // An Id of 0 returns a fixed marker text in place of the type and the name.
            if (this.Id == 0)
            {
                return "_xnaGenre == null";
            }
            else
            {
                return
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Type: {0}, Name: {1}",
                        this.GetType().FullName,
                        this.Name);
            }
        }
    }
}
