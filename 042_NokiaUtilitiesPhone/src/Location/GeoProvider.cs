namespace Nokia.Utilities.Phone.Location
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Phone.Core.Location;
    using Nokia.Utilities.Logging;
    using Windows.Devices.Geolocation;

    /// <summary>
    /// Provides GPS setup and retrieval of GPS data.
    /// </summary>
    public sealed class GeoProvider : IGeoProvider, IUserLocationPermission
    {
        /// <summary>
        /// Read and written through the shared application settings, so the value lasts only as
        /// long as that store is persisted.
        /// </summary>
        private const string LocationPermittedKey = "locationPermitted";

        /// <summary>
        /// Stores our settings for how to setup the GPS and treat returned coordinates.
        /// </summary>
        private readonly IGeoProviderSettings _geoProviderSettings;

        /// <summary>
        /// Stores our app settings in order to share settings as used by other services in 
        /// other apps.
        /// </summary>
        private readonly IApplicationSettings _appSettings;

        /// <summary>
        /// Initializes a new instance of the GeoProvider class.
        /// </summary>
        /// <param name="geoProviderSettings">Settings for how to setup the GPS and treat returned coordinates.</param>
        /// <param name="appSettings">Device and app settings being used by the app.</param>
        public GeoProvider(IGeoProviderSettings geoProviderSettings, IApplicationSettings appSettings)
        {
            this._geoProviderSettings = geoProviderSettings;
            this._appSettings = appSettings;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has allowed location recording in the app.
        /// </summary>
        /// <returns>Boolean value, where true is permitted, false otherwise</returns>
        public bool UserPermissionGranted
        {
            get { return this._appSettings.Get<bool>(LocationPermittedKey); }
            set
            {
                // This skips the write when the value is unchanged. A missing key reads as false,
                // so setting false on a fresh store writes nothing.
                if (this.UserPermissionGranted != value)
                {
                    this._appSettings.Set<bool>(LocationPermittedKey, value);
                }
            }
        }

        /// <summary>
        /// Gets a GeoPosition, which consists of a coordinate and how it was acquired.
        /// </summary>
        public async Task<DeviceGeoPosition> RequestPositionAsync()
        {
            // These defaults are returned as they stand when permission has not been granted; no
            // Geolocator is ever created in that case.
            ICoordinate coordinates = Coordinate.Failed;
            CoordinateSource coordinateSource = CoordinateSource.AppUnauthorised;

            // Check if the user has granted permission.
            if (this.UserPermissionGranted)
            {
                Geolocator gpsLocator = new Geolocator();
                gpsLocator.DesiredAccuracy = PositionAccuracy.Default;

                try
                {
                    // In this case, the dev wants to re-use the geo-locator request for a pure version of geoposition.
                    Task<Geoposition> gpsLocatorTask = gpsLocator.GetGeopositionAsync(this._geoProviderSettings.TimeForValidCoordinate,
                                                                                      this._geoProviderSettings.TimeForGpsToStart).AsTask();

                    // In this case, we have a second timeout element to wait for getting the geoposition of the device.
                    Task completedTask =
                        await
                        Task.WhenAny(gpsLocatorTask,
                                     Task.Delay(this._geoProviderSettings.TimeForGpsToStart.Add(TimeSpan.FromSeconds(0.5))));

                    if (completedTask != gpsLocatorTask)
                    {
                        Logger.Warning(this, "Could not get location after timeout of {0}s", this._geoProviderSettings.TimeForGpsToStart.TotalSeconds);
                        // The throw lands in the catch below and is reported as NoData.
                        throw new TimeoutException();
                    }

                    Geoposition pos = await gpsLocatorTask;
                    coordinates = pos.Coordinate.ToNokiaCoordinate();
                    coordinateSource = CoordinateSource.Live;
                }
                catch (Exception e)
                {
                    // Any failure keeps the Failed coordinate. This single HResult is reported as
                    // PhoneUnauthorised; every other error, including the timeout above, is
                    // reported as NoData.
                    coordinateSource = e.HResult == -2147467260 ? CoordinateSource.PhoneUnauthorised : CoordinateSource.NoData;
                }
            }

            return new DeviceGeoPosition
            {
                Coordinate = coordinates,
                CoordinateSource = coordinateSource
            };
        }
    }
}
