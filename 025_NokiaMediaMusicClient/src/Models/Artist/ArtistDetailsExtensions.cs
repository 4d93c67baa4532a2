using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// Artist details the artist page shows besides the music client's artist: the music service's artist gives no
    /// full-size image list and no Twitter handle, so there are none (the gallery shows the panorama images, the
    /// tweets page asks the service by the artist's id).
    /// </summary>
    public static class ArtistDetailsExtensions
    {
        extension(Nokia.Music.Types.Artist artist)
        {
            public List<Uri> FullImageUriList
            {
                get { return null; }
            }

            public string TwitterHandle
            {
                get { return null; }
            }
        }
    }
}
