using System;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    /// <summary>
    /// Current can be stale or empty until Start has been called and a fix arrives.
    /// </summary>
    public interface IDeviceLocation : IInitialisable
    {
        void Start();
        void Stop();
        Location Current { get; }
        /// <summary>
        /// The handler will receive the authorization value and which maybe changed during the application's life time
        /// e.g. When the user declines to permit the use of location.
        /// </summary>
        event EventHandler<DeviceLocationAuthorisationEnum> AuthorisationChanged;
    }
}
