using System;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal interface IVersionModel
    {
        Version PackageVersion { get; }
    }
}
