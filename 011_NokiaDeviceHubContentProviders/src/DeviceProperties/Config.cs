using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    /// <summary>
    /// Accessory capability settings that decide which overview values and settings groups are
    /// shown.
    /// </summary>
    public class Config
    {
        public bool Reset { get; set; }
        public int ResetDelay { get; set; }
        public DeviceOverViewPropertyType DeviceOverviewProperties { get; set; }
        /// <summary>  The groups property. </summary>
        public List<Group> Groups { get; set; }
        public AppConfig AppPicker { get; set; }
        public External External { get; set; }

        /// <summary>
        /// Bit flags for overview values; zero and the low-bit mask act as the special cases
        /// checked by the extension methods.
        /// </summary>
        public enum DeviceOverViewPropertyType
        {
            /// <summary> Means the properties are shown similar to what device provides </summary>
            DeviceDecides = 0,
            PlayBackTime = 0x00000001,
            TalkTime = 0x00000002,
            NoOverviewProperties = 0x000FFFFF,
        }
    }
}
