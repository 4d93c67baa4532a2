/*
 * An artist name and artwork address used when creating a station.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Create
{
    internal interface ICreateArtist
    {
        string Name { get; }

        Uri Artwork { get; }
    }
}
