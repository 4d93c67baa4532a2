/*
 * Holds one device network information object, built with no arguments on the first Get and passed
 * to the player, audio quality manager and account proxy bindings when they are built.
 */
using Nokia.Entertainment.Music.Client.Models.Networking;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_DeviceNetworkInformation
    {
        private static IDeviceNetworkInformation _DeviceNetworkInformation;

        internal static IDeviceNetworkInformation Get()
        {
            if (_DeviceNetworkInformation != null)
            {
                return _DeviceNetworkInformation;
            }

            return _DeviceNetworkInformation = new DeviceNetworkInformation();
        }

        /// <summary>
        /// Clearing does not update objects that already hold the old instance; only bindings built
        /// after this call receive the new one.
        /// </summary>
        internal static void Clear()
        {
            _DeviceNetworkInformation = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IDeviceNetworkInformation"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IDeviceNetworkInformation"/></param>
        internal static void Rebind(IDeviceNetworkInformation value)
        {
            _DeviceNetworkInformation = value;
        }
    }
}
