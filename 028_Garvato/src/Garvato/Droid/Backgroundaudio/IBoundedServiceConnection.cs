/*
 * Service connection that reports whether it is connected and raises events when the service
 * connects or disconnects.
 */
using System;
using Android.Runtime;
using Android.Content;

namespace GarvaTo.Droid.BackgroundAudio
{
    public interface IBoundedServiceConnection : IServiceConnection, IJavaObject, IDisposable
    {
        bool IsConnected { get; }

        event EventHandler<ServiceEventArgs> ServiceConnected;
        event EventHandler ServiceDisconnected;
    }
}
