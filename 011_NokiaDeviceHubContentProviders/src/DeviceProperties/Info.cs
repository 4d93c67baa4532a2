/*
 * Descriptive data for a device: names, help text, care link, icons, labels and a class-of-device
 * number.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Info
    {
        public string Name { get; set; }

        public string Maker { get; set; }

        public string Description { get; set; }

        public string Help { get; set; }

        public string CareLink { get; set; }

        public List<Icon> Icons { get; set; }

        public AccessoryInfoLabel AccessoryInfoLabel { get; set; }

        public int ClassOfDevice { get; set; }

        /// <summary>
        /// Only null versus non-null matters, because IsAppPivotNeeded returns false whenever this
        /// is set.
        /// </summary>
        public string NoAppPivot { get; set; }
    }
}
