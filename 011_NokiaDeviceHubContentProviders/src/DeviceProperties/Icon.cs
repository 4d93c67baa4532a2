/*
 * An icon with its image variants; Usage "DETAIL" drives IsOverviewPivotNeeded.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Icon
    {
        public List<IconImage> Images { get; set; }

        public string Usage { get; set; }
    }
}
