/*
 * A labelled group of Property entries; any non-null Groups list enables the settings pivot.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Group
    {
        public Label Label { get; set; }

        public List<Property> Properties { get; set; }
    }
}
