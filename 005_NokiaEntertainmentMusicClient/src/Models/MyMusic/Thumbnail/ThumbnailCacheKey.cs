/*
 * Identifies a cached thumbnail by its requested size and one name, with Mode choosing which of
 * Album, Artist or Genre counts. Equality and hashing both branch on Mode in the same way, so the
 * key can index a hash-based cache. Album keys defer to the album comparer, while artist and genre
 * names match ignoring case.
 */
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using System;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
	public sealed class ThumbnailCacheKey : IThumbnailCacheKey, IEquatable<IThumbnailCacheKey>, IMyMusicComparable, IIndexCard
	{
		public ThumbnailCacheMode Mode
		{
			get;
			set;
		}

		public string Album
		{
			get;
			set;
		}

		public string Artist
		{
			get;
			set;
		}

		public string Genre
		{
			get;
			set;
		}

		public uint RequestedSize
		{
			get;
			set;
		}

		public bool IsIndexCard
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Size and mode are checked first, so in Artist or Genre mode two keys holding the same
		/// name differ if either of these differs.
		/// </summary>
		public bool Equals(IThumbnailCacheKey other)
		{
			if (this.RequestedSize != other.RequestedSize)
			{
				return false;
			}
			if (this.Mode != other.Mode)
			{
				return false;
			}
			switch (this.Mode)
			{
				case ThumbnailCacheMode.Album:
					return new MyMusicComparerByAlbum().Compare(this, other) == 0;
				case ThumbnailCacheMode.Artist:
					return string.Equals(this.Artist, other.Artist, StringComparison.OrdinalIgnoreCase);
				case ThumbnailCacheMode.Genre:
					return string.Equals(this.Genre, other.Genre, StringComparison.OrdinalIgnoreCase);
				default:
					throw new InvalidOperationException("Unknown ThumbnailCacheMode");
			}
		}

		/// <summary>
		/// Only the mode's name feeds the hash, so keys of different sizes share a hash and Equals
		/// tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			switch (this.Mode)
			{
				case ThumbnailCacheMode.Album:
					// Album hash ignores case like the artist and genre hashes below; a null name
					// hashes like an empty one.
					return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Album ?? string.Empty);
				case ThumbnailCacheMode.Artist:
					return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Artist ?? string.Empty);
				case ThumbnailCacheMode.Genre:
					return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Genre ?? string.Empty);
				default:
					throw new InvalidOperationException("Unknown ThumbnailCacheMode");
			}
		}
	}
}
