/*
 * Builds genre image URIs under the VCDN base URL from the cleaned genre name, the current
 * territory and a size folder, and caches them separately for each size.
 */
using System;
using System.Collections.Generic;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.Models.Image
{
    internal sealed class GenreImageProvider : IGenreImageProvider
    {
        private static readonly char[] UnsupportedChar = new[]
        {
            '/', '\\', '*', '!', '"', '£', '$', '%', '^', '&', '*', '(', ')', '-', '_', '{', '}', '[', ']', ':', '@', '~', '#', '\'', ';', '?', '>', '<', ',', '.', '/', '|', '¬', '`', '"'
        };

        private readonly IDictionary<string, Uri> _genreToFullScreenUrl = new Dictionary<string, Uri>();

        private readonly IDictionary<string, Uri> _genreToNormalUrl = new Dictionary<string, Uri>();

        [Inject]
        public IVcdnSettings VcdnSettings { private get; set; }

        [Inject]
        public ICulture Culture { private get; set; }

        public Uri GetGenreImageUri(string genre)
        {
            return GetImageCore(_genreToNormalUrl, genre, "200x200");
        }

        public Uri GetFullSizedGenreImageUri(string genre)
        {
            return GetImageCore(_genreToFullScreenUrl, genre, "full");
        }

        private static string RemoveUnsupportedChar(string genre)
        {
            // Spaces and every listed character are removed, so "Hip-Hop / Rap" becomes
            // "HipHopRap".
            genre = genre.Replace(" ", string.Empty);
            foreach (var c in UnsupportedChar)
            {
                genre = genre.Replace(c.ToString(), string.Empty);
            }

            return genre;
        }

        private Uri GetImageCore(IDictionary<string, Uri> collection, string genre, string dimension)
        {
            if (string.IsNullOrWhiteSpace(genre))
            {
                return null;
            }

            genre = RemoveUnsupportedChar(genre);

            // The cache key is the cleaned name, so "Hip-Hop" and "HipHop" share one entry.
            // Territory and base URL are not part of the key, so a cached URI keeps the values
            // read when it was built.
            if (collection.ContainsKey(genre))
            {
                return collection[genre];
            }

            // For example, size 200x200 with "Hip-Hop / Rap" gives
            // {BaseUrl}/genres/{Territory}/200x200/HipHopRap.png. UriKind.Absolute makes the next
            // line throw if the base URL is not absolute.
            var uriString = string.Format("{0}/genres/{1}/{2}/{3}.png", VcdnSettings.BaseUrl, Culture.Territory, dimension, genre);
            var uri = new Uri(uriString, UriKind.Absolute);
            collection[genre] = uri;
            return uri;
        }
    }
}
