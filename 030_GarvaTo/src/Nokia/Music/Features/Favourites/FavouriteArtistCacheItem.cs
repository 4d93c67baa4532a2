/*
 * Holds a cached favourite-artist entry whose sort key is computed on first read, plus an equality
 * comparer that treats two entries as equal when their Ids match.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Features.Utilities.Strings;

namespace Nokia.Music.Features.Favourites
{
    public class FavouriteArtistCacheItemComparer : IEqualityComparer<FavouriteArtistCacheItem>
    {
        public bool Equals(FavouriteArtistCacheItem x, FavouriteArtistCacheItem y)
        {
            // Ids are compared with string ==, so the match is ordinal and case-sensitive.
            return x.Id == y.Id;
        }

        public int GetHashCode(FavouriteArtistCacheItem obj)
        {
            return obj.ToString().ToLower().GetHashCode();
        }
    }

    public class FavouriteArtistCacheItem
    {
        private string _sortName;

        public FavouriteArtistCacheItem(string id, string name, bool isAutoFavourite, Uri thumb100Uri, string userId)
        {
            Id = id;
            Name = name;
            IsAutoFavourite = isAutoFavourite;
            Thumb100Uri = thumb100Uri;
            Visible = true;
            UserId = userId;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsAutoFavourite { get; set; }
        public Uri Thumb100Uri { get; set; }
        public bool Visible { get; set; }
        public string UserId { get; set; }

        public string SortName
        {
            get
            {
                // RemovePrefix runs on Name with the "The " prefix only until it returns a
                // non-null result, which is stored in _sortName, so a later change to Name does
                // not change SortName.
                return _sortName ?? (_sortName = StringExtensions.RemovePrefix(Name, "The ", true));
            }
        }
    }
}
