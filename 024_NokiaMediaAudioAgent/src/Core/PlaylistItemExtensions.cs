using System;
using Nokia.Music.Features.Playlists;

namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The playing length of a playlist item, which the feature layer's items don't carry themselves: a catalogue
    /// track's length as the service gave it; zero (unknown, the player learns it) otherwise.
    /// </summary>
    public static class PlaylistItemExtensions
    {
        extension(IPlaylistItem item)
        {
            public TimeSpan Duration
            {
                get
                {
                    var productItem = item as ProductPlaylistItem;
                    if (productItem != null && productItem.Product != null && productItem.Product.Duration.HasValue)
                    {
                        return TimeSpan.FromSeconds(productItem.Product.Duration.Value);
                    }

                    return TimeSpan.Zero;
                }
            }
        }
    }
}
