/*
 * Returns the device's position as a Location, or null when the location analytics setting is off.
 * The public method hands the lookup to the dispatcher's ToUiLazy and waits on a
 * TaskCompletionSource that the queued lambda completes. The core method runs one request at a
 * time on the shared Geolocator. It accepts a cached fix of any age and waits at most 2.5 seconds.
 * Any exception, including a permission denial, is logged and becomes null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using Windows.Devices.Geolocation;

namespace Nokia.Entertainment.Music.Client.Models.GeoLocation
{
    public sealed class LocationProvider : ILocationProvider
    {
        #region Inject

        [Inject]
        internal IApplicationSettingsTablet ApplicationSettingsTablet
        {
            private get;
            set;
        }

        [Inject]
        internal IDispatcher Dispatcher
        {
            private get;
            set;
        }

        #endregion Inject

        /// <summary>
        /// TimeSpan.MaxValue as the maximum age lets the geolocator answer with a cached position
        /// however old it is.
        /// </summary>
        private readonly TimeSpan _maxAge = TimeSpan.MaxValue;
        /// <summary>
        /// Upper bound on how long one position request may wait.
        /// </summary>
        private readonly TimeSpan _maxWait = TimeSpan.FromSeconds(2.5);
        private readonly Geolocator _geolocator = new Geolocator();
        /// <summary>
        /// One-slot semaphore, so concurrent callers queue for the single Geolocator instead of
        /// overlapping requests.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(initialCount: 1);

        public async Task<Location> GetGeopositionAsync()
        {
            // When the setting is off, this returns without touching the geolocator.
            if (false == ApplicationSettingsTablet.LocationAnalyticsEnabled)
            {
                return null;
            }

            TaskCompletionSource<Location> taskCompletionSource;

            taskCompletionSource = new TaskCompletionSource<Location>();

            // The queued lambda is the only thing that completes the awaited task.
            // GetGeopositionCoreAsync catches its own exceptions, so it hands back a Location or
            // null rather than leaving the caller waiting on a fault.
            Dispatcher.ToUiLazy(async () =>
            {
                Location location = await GetGeopositionCoreAsync();

                taskCompletionSource.SetResult(result: location);
            });

            await taskCompletionSource.Task;

            return taskCompletionSource.Task.IsCompleted ?
                taskCompletionSource.Task.Result :
                null;
        }

        private async Task<Location> GetGeopositionCoreAsync()
        {
            Geoposition geoposition;

            try
            {
                // The acquire sits inside the try so that the finally below pairs a Release with
                // it.
                await _semaphore.WaitAsync();

                geoposition = await _geolocator.GetGeopositionAsync(
                    maximumAge: _maxAge,
                    timeout: _maxWait);

                if (null != geoposition)
                {
                    // The service's location carries the position only (no accuracy or time).
                    return new Location()
                    {
                        Latitude = geoposition.Coordinate.Latitude,
                        Longitude = geoposition.Coordinate.Longitude,
                    };
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // A permission denial is logged at debug level and ends in the null return below.
                Logger.Debug(this, "Location permission denied by OS", e);
            }
            catch (Exception e)
            {
                Logger.Debug(this, "Unknown Location exception", e);
            }
            finally
            {
                _semaphore.Release();
            }
            // Reached after a null geoposition or after either catch.
            return null;
        }
    }
}
