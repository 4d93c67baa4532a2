using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Image
{
    internal interface IArtistImageProvider
    {
        Task<Uri> GetArtistImageUrl(string artistName);
        Task<Uri> GetFullScreenArtistImage(string artistId, string artistName);
    }
}
