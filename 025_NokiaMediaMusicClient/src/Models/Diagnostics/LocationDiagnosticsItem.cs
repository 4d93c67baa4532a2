namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using System.Globalization;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Utilities.Phone.Core.Location;
    using Nokia.Utilities.Phone.Location;

    /// <summary>
    /// Diagnostics entry: where the position comes from (live, unauthorised, none) and the position itself.
    /// </summary>
    public sealed class LocationDiagnosticsItem : DiagnosticsItemBase
    {
        private readonly IGeoProvider _geoProvider;

        public LocationDiagnosticsItem(IGeoProvider geoProvider)
        {
            _geoProvider = geoProvider;
        }

        public override string Key
        {
            get { return Resource.DiagnosticsItemKeyLocation; }
        }

        protected override async void RefreshCore()
        {
            DeviceGeoPosition position;
            try
            {
                position = await _geoProvider.RequestPositionAsync();
            }
            catch (System.Exception e)
            {
                Error = e;
                Status = false;
                Complete = true;
                return;
            }

            AddValue(Resource.DiagnosticsItemKeyLocation_Source, position.CoordinateSource.ToString());
            bool live = position.CoordinateSource == CoordinateSource.Live && position.Coordinate != null;
            if (live)
            {
                AddValue(
                    Resource.DiagnosticsItemKeyLocation_Position,
                    string.Format(CultureInfo.InvariantCulture, "{0:0.000}, {1:0.000}", position.Coordinate.Latitude, position.Coordinate.Longitude));
            }

            Status = live;
            Complete = true;
        }
    }
}
