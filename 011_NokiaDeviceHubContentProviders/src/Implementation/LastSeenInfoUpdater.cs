using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service;
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Last seen info updater
    /// 
    /// Update the device (LastSeenInfo) based on capability information
    /// 
    /// The Device.LastSeenInfo are updated if the property "LastFoundAt" is found 
    /// in the device capability and the given information are different from the given one.
    /// </summary>
    public class LastSeenInfoUpdater : ILastSeenInfoUpdater
    {
        /// <summary>
        /// Service containing the version of the ILastFoundAtPropParser, IReverseGeocoder
        /// is used to decode the last seen information to lastseeninfo informatin.
        /// </summary>
        private IReverseGeocoder reverseGeocoder;
        private ILastFoundAtPropParser propParser;

        public LastSeenInfoUpdater(IReverseGeocoder inReverseGeocoder,
            ILastFoundAtPropParser inPropParser)
        {
            this.reverseGeocoder = inReverseGeocoder;
            this.propParser = inPropParser;        
        }

        /// <summary>
        /// Updates the last seen information in the given devices.
        /// </summary>
        /// <param name="devices">devices to be updated</param>
        public async Task Update(DeviceList devices)
        {
            // Retrieve the devices which has the LastFoundAt information and may need updates
            var devicesHasLastFoundProp = from dev in devices
                                              where dev.Capabilities.Count(capa=> capa.Properties.ContainsKey("LastFoundAt")) > 0
                                              select dev;
            // Runs the synchronous per-device update first, so positions are set before the
            // geocoding query below picks its devices.
            foreach (var dev in devicesHasLastFoundProp.ToList()) // using toList() to secure avoid of calling multiple times for possible IEnumerable calls.
            {
                Update(dev);
            }

            // Retrieve the devices which needs LastSeenInformation retrieval
            var devicesNeedsLastSeenInfo = from dev in devices
                                           where dev.LastSeenInfo != null &&
                                           dev.LastSeenInfo.Item2 != null && string.IsNullOrEmpty(dev.LastSeenInfo.Item3)
                                           select dev;

            await reverseGeocoder.ReverseGeocodeAsync(devicesNeedsLastSeenInfo.ToList());
        }

        /// <summary>
        /// Updates device information, using the following scheme.
        /// 1) Check the device capability contains the propery "LastFoundAt", and device 
        /// 2) Convert the information found in propery and update accordingly the device.
        /// </summary>
        /// <param name="dev">device to be updated</param>
        public void Update(IDevice dev)
        {
            // Only the first capability holding "LastFoundAt" is used. Others are ignored.
            if (dev.Capabilities.Count(capa => capa.Properties.ContainsKey("LastFoundAt")) > 0)
            {
                // Retrieve the ICapability which contains "LastFoundAt" capability
                var capability = dev.Capabilities.First(capa => capa.Properties.ContainsKey("LastFoundAt"));
                var lastFoundAt = capability.Properties["LastFoundAt"];

                // Errors from the property parser are covered here too, so a malformed value
                // skips only this device.
                try
                {
                    // Parse the capability information into geocoordinate and last seen time
                    var geocoord = propParser.GetGeocoordinate(lastFoundAt);
                    var lastSeenTime = propParser.GetLastTime(lastFoundAt);

                    // Initial condition, when no lastseenInfo found in device
                    if (dev.LastSeenInfo == null && dev.PrevLastSeenInfo == null)
                    {
                        dev.PrevLastSeenInfo = new Tuple<DateTime, GeoCoordinate, string>(lastSeenTime, geocoord, string.Empty);
                    }

                    // Update the lastseeninfo of device if different information is found
                    // 1) When no lastseen information found in HW, and new lastseen info time is later.
                    // 2) When lastseeninfo information previously found in HW.
                    if ((dev.LastSeenInfo == null && dev.PrevLastSeenInfo.Item1 < lastSeenTime) ||
                        (dev.LastSeenInfo != null && (dev.LastSeenInfo.Item1 < lastSeenTime || dev.LastSeenInfo.Item2 != geocoord)))
                    {
                        dev.LastSeenInfo = null; // Iset to null to be properly set in outer api
                        // The place name is cleared to empty, which makes the device eligible for
                        // reverse geocoding in Update(DeviceList).
                        dev.LastSeenInfo = new Tuple<DateTime, GeoCoordinate, string>(lastSeenTime, geocoord, string.Empty);
                    }
                }
                catch
                {
                    // Handle device bugs.
                    // "LastFoundAt" key may available in device capabilities, but it may not have proper values.
                }
            }
        }
    }
}
