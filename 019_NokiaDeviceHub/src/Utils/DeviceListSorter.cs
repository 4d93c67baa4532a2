/*
 * Orders devices for display by availability: each status maps to one of four ranked buckets,
 * lower buckets sort first, and devices within the same bucket sort by most recent status change
 * first.
 */
namespace Nokia.DeviceHub.Utils
{
    using System;
    using System.Collections.Generic;
    using Nokia.DeviceHub.Models;
    public class DeviceListSorter : Comparer<IDevice>
    {
        /// <summary>
        /// Declared order sets the rank: CompareTo on these values compares their underlying
        /// numbers, so Bucket1 sorts before Bucket4.
        /// </summary>
        private enum SorterBuckets { Bucket1, Bucket2, Bucket3, Bucket4 };
        private Dictionary<AvailabilityStatusType, SorterBuckets> statusTypeMapping;
        
        public DeviceListSorter()
        {
            statusTypeMapping = new Dictionary<AvailabilityStatusType, SorterBuckets>();
            // Charging devices rank ahead of every other status.
            statusTypeMapping.Add(AvailabilityStatusType.Charging, SorterBuckets.Bucket1);
            statusTypeMapping.Add(AvailabilityStatusType.InUse, SorterBuckets.Bucket2);
            statusTypeMapping.Add(AvailabilityStatusType.stateListening, SorterBuckets.Bucket2);
            statusTypeMapping.Add(AvailabilityStatusType.Connected, SorterBuckets.Bucket2);
            statusTypeMapping.Add(AvailabilityStatusType.NotInUse, SorterBuckets.Bucket3);
            statusTypeMapping.Add(AvailabilityStatusType.Disconnected, SorterBuckets.Bucket4);
        }

        public override int Compare(IDevice x, IDevice y)
        {
            // A status missing from statusTypeMapping sorts with the last bucket.
            SorterBuckets statusOfX, statusOfY;
            if (!statusTypeMapping.TryGetValue(x.Status, out statusOfX)) statusOfX = SorterBuckets.Bucket4;
            if (!statusTypeMapping.TryGetValue(y.Status, out statusOfY)) statusOfY = SorterBuckets.Bucket4;

            if (statusOfX.CompareTo(statusOfY) != 0)
            {
                return statusOfX.CompareTo(statusOfY);
            }
            // Arguments are swapped to sort descending; e.g. two Connected devices whose status
            // changed at times 5 and 9 put the one at 9 first.
            return y.LastStatusChange.CompareTo(x.LastStatusChange);
        }
    }
}
