// Stand-in for Windows.ApplicationModel.Background.DeviceConnectionChangeTrigger (Windows Runtime):
// fires when the device with the id connects or disconnects.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.Background
{
    public sealed class DeviceConnectionChangeTrigger : IBackgroundTrigger
    {
        private DeviceConnectionChangeTrigger(string deviceId)
        {
            this.DeviceId = deviceId;
        }

        public string DeviceId { get; private set; }

        /// <summary>Every stand-in device can keep its connection.</summary>
        public bool CanMaintainConnection
        {
            get { return true; }
        }

        public bool MaintainConnection { get; set; }

        public static IAsyncOperation<DeviceConnectionChangeTrigger> FromIdAsync(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentException("A device id is needed.", "deviceId");
            }

            return AsyncInfo.Run(token => Task.FromResult(new DeviceConnectionChangeTrigger(deviceId)));
        }

        public override string ToString()
        {
            return "DeviceConnectionChange:" + this.DeviceId;
        }
    }
}
