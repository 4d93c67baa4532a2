/*
 * Exposes a MediaSessionCompat, with disposal as part of the contract.
 */
using System;
using Android.Support.V4.Media.Session;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public interface IMediaSessionHolder : IDisposable
    {
        MediaSessionCompat MediaSession { get; }
    }
}
