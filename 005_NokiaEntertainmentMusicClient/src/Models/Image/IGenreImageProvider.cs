using System;
using System.Collections.Generic;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.Models.Image
{
    internal interface IGenreImageProvider
    {
        Uri GetGenreImageUri(string genre);
        Uri GetFullSizedGenreImageUri(string genre);
    }
}
