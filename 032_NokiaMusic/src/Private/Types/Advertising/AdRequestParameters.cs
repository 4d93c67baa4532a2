using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Advertising
{
    /// <summary>
    /// AdRequestParameters class
    /// </summary>
    public class AdRequestParameters
    {
        /// <summary>
        /// Gets or sets the unique id of the stream where the user accessed to listen to the track.
        /// It shall be the same as the radiosourceid parameter in Audio Engine metadata if the user
        /// accesses a digital radio station stream. This advertising parameter is defined to allow
        /// for targeted ad serving.
        /// </summary>
        /// <value>
        /// radio station or advertising provider defined stream ID.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the type of the ad. Supported values are image and video
        /// </summary>
        /// <value>
        /// The type of the ad.
        /// </value>
        public AdType AdType { get; set; }

        /// <summary>
        /// Gets or sets ad insertion point based on user interaction with Music Service
        /// </summary>
        public AdTriggerType Trigger { get; set; }

        /// <summary>
        /// Gets or sets the ad count.  Defines the number of Ad creatives that the ad fill should return.
        /// The ad fill should never return more ad creatives than the number specified in the ad request.
        /// This setting is defined to enable ad-platforms to fill ad-slots that can contain multiple product
        /// communications in the same placement.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int? Count { get; set; }

        /// <summary>
        /// Gets or sets the Latitude of the geographical location of the user from where the user
        /// opened the player in standard <seealso cref="System.Device.Location.GeoCoordinate">GPS</seealso> format,
        /// eg.:28.513956.
        /// </summary>
        /// <value>
        /// The <seealso cref="System.Device.Location.GeoCoordinate"/> Latitude coordinate
        /// </value>
        public double? Latitude { get; set; }

        /// <summary>
        /// Gets or sets the Longitude of the geographical location of the user from where the user
        /// opened the player in standard <seealso cref="System.Device.Location.GeoCoordinate">GPS</seealso> format,
        /// eg.:77.090526.
        /// </summary>
        /// <value>
        /// The <seealso cref="System.Device.Location.GeoCoordinate"/> Longitude coordinate
        /// </value>
        public double? Longitude { get; set; }

        /// <summary>
        /// Gets or sets the width of the ad slot in pixels. Defines the requested minimum width in pixels.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int? Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the ad slot in pixels. Defines the requested minimum height in pixels.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets the mixID. Only provided for the playMix and skipMix events.
        /// </summary>
        /// <value>
        /// The mix ID.
        /// </value>
        public string MixId { get; set; }

        /// <summary>
        /// Gets or sets the Mobile Country Code of the last known handset location. (The value was
        /// obtained from cell towers less than 30 min before and there was non stop movement. If no
        /// movement occurred during this period no geo location will be provided – or if network location are disabled)
        /// </summary>
        /// <value>
        /// The MCC.
        /// </value>
        public int? Mcc { get; set; }

        /// <summary>
        /// Gets or sets the Mobile Network Code of the last known handset location. (The value was
        /// obtained from cell towers less than 30 min before and there was non stop movement. If
        /// no movement occurred during this period no geo location will be provided – or if network location are disabled)
        /// </summary>
        /// <value>
        /// The MNC.
        /// </value>
        public int? Mnc { get; set; }

        /// <summary>
        /// Gets or sets the Android Advertising Identifier for the shipping handset.
        /// </summary>
        /// <value>
        /// The android A id.
        /// </value>
        public string AndroidAId { get; set; }

        /// <summary>
        /// Gets or sets the Android ID as accepted by the Android API
        /// </summary>
        /// <value>
        /// The android id.
        /// </value>
        public string AndroidId { get; set; }

        /// <summary>
        /// Gets or sets the Apple Identifier for Advertisers as accepted by the OpenAds API
        /// </summary>
        /// <value>
        /// The idfa.
        /// </value>
        public string Idfa { get; set; }

        /// <summary>
        /// Gets or sets the Wi-Fi Access Point MAC Address as accepted by the OpenAds API
        /// </summary>
        /// <value>
        /// The waid.
        /// </value>
        public string Waid { get; set; }

        /// <summary>
        /// Gets or sets the Windows Phone Unique Device Identifier as accepted by the OpenAds API
        /// </summary>
        /// <value>
        /// The wuid.
        /// </value>
        public string Wuid { get; set; }

        /// <summary>
        /// Gets or sets the value indicating the playback mode for the track associated with the advertising parameter.
        /// Values supported are Shuffle, Sequence and Stream.
        /// </summary>
        /// <value>
        /// The playback mode.
        /// </value>
        public AdPlayMode PlayMode { get; set; }

        /// <summary>
        /// Gets or sets the phone model.
        /// </summary>
        /// <value>
        /// The phone model as defined by the publisher app.
        /// </value>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the phone manufacturer.
        /// </summary>
        /// <value>
        /// The phone manufacturer as defined by the publisher app.
        /// </value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the platform.
        /// </summary>
        /// <value>
        /// The platform.
        /// </value>
        public Platform Platform { get; set; }
    }
}
