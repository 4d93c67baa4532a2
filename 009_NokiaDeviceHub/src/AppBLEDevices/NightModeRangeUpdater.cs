using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia_DeviceHub_BackgroundTasks;
using Nokia_DeviceHub_ServiceWinPRT;
using System.Text;

namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Class that implements <see cref="INightModeRangeUpdater"/>.
    /// </summary>
    public class NightModeRangeUpdater : INightModeRangeUpdater
    {
        private ITaskUtils taskUtil;

        private ISvcAccessoriesAgent svcWrapper;

        /// <summary>
        /// Constructor of <see cref="NightModeRangeUpdater"/>.
        /// </summary>
        /// <param name="taskUtil">Task Util reference.</param>
        /// <param name="svcWrapper">Service Accessory Agent reference.</param>
        public NightModeRangeUpdater(ITaskUtils taskUtil, ISvcAccessoriesAgent svcWrapper)
        {
            this.taskUtil = taskUtil;
            this.svcWrapper = svcWrapper;
        }

        /// <summary>
        /// Updates night mode ranges of devices to native service.
        /// </summary>
        /// <returns>True if device table was successfully committed.</returns>
        public bool UpdateNightModeRange()
        {
            // The task util passed to the constructor is replaced here on every call, so a
            // caller's own instance is never used by this method.
            this.taskUtil = new TaskUtils(new RegistryManager(), new ApplicationSettings());
            StringBuilder ranges = new StringBuilder(string.Empty);
            var devices = this.taskUtil.GetDevices();
            foreach (var device in devices)
            {
                // Only devices that are connected and have night mode enabled contribute a range;
                // others are skipped, not sent as empty entries.
                if (this.taskUtil.IsDeviceConnected(device) && this.taskUtil.IsPropertySet(device, ExtendedDeviceProperties.IsNightModeEnabledKey))
                {
                    var range = this.taskUtil.GetDeviceProperty(device, ExtendedDeviceProperties.NightModeRange);
                    // Ranges are joined with ";" between entries and none at the ends, e.g. two
                    // devices give "A;B". With no matching device the string stays empty.
                    if (ranges.Length != 0)
                    {
                        ranges.Append(";");
                    }

                    ranges.Append(range);
                }
            }

            // The whole joined list goes in a single call, so each call passes the complete set of
            // ranges rather than changes.
            return this.svcWrapper.MonitorNightMode(ranges.ToString());
        }
    }
}
