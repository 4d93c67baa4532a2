using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// Conversions between the artwork addresses the library stores as text and the service's
    /// <see cref="ThumbnailSet"/> and <see cref="Uri"/> forms.
    /// </summary>
    internal static class LibraryThumbnails
    {
        public static string ToText(Uri uri)
        {
            return uri == null ? null : uri.OriginalString;
        }

        public static Uri ToUri(string text)
        {
            Uri uri;
            return !string.IsNullOrEmpty(text) && Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out uri) ? uri : null;
        }

        /// <summary>
        /// Builds the set from stored addresses; null when none is stored. A focal point below
        /// zero means none was stored.
        /// </summary>
        public static ThumbnailSet ToSet(string thumb50, string thumb100, string thumb200, string thumb320, string thumb640, float focalPointY)
        {
            if (thumb50 == null && thumb100 == null && thumb200 == null && thumb320 == null && thumb640 == null)
            {
                return null;
            }

            return new ThumbnailSet
            {
                Thumb50Uri = ToUri(thumb50),
                Thumb100Uri = ToUri(thumb100),
                Thumb200Uri = ToUri(thumb200),
                Thumb320Uri = ToUri(thumb320),
                Thumb640Uri = ToUri(thumb640),
                FocalPoint = focalPointY >= 0 ? new ThumbnailFocalPoint(0.5f, focalPointY) : null,
            };
        }
    }
}
