namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// Defines a <see cref="RadioStation"/> for discover with recommendations
    /// </summary>
    public class GarvaToStation : RadioStation, IGarvaToStation
    {
        /// <summary>
        /// Gets the type of GarvaToStation.
        /// </summary>
        /// <value>MusicSourceType.Discovery.</value>
        public override MusicSourceType Type
        {
            // Discovery stations are built by RadioStationFactory for MusicSourceType.Discovery.
            get { return MusicSourceType.Discovery; }
        }
    }
}
