/*
 * Lazily creates a single DeviceNetworkInformation, which the image cache pipelines, high-quality
 * models and radio playlist providers built in these classes all receive.
 */
using System.Threading;
using Nokia.Utilities.Network;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_DeviceNetworkInformation
    {

        #region backing fields
        private static IDeviceNetworkInformation _DeviceNetworkInformation;
        #endregion // backing fields


        public static IDeviceNetworkInformation Get(int depth = 0)
        {
            if (_DeviceNetworkInformation != null)
            {
                return _DeviceNetworkInformation;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (IDeviceNetworkInformation))
            {
                // Re-checked under the lock because two threads can both pass the unlocked test
                // before either one has created the instance; only the first thread to enter the
                // lock builds it.
                if (_DeviceNetworkInformation != null)
                {
                    return _DeviceNetworkInformation;
                }

                _DeviceNetworkInformation = new DeviceNetworkInformation();
            } 


            return _DeviceNetworkInformation;
        }

        /// <summary>
        /// After Clear, the next Get builds a new object; callers that already hold the old one
        /// keep it.
        /// </summary>
        public static void Clear()
        {
            _DeviceNetworkInformation = null;
        }

        public static void Rebind(IDeviceNetworkInformation value)
        {
            _DeviceNetworkInformation = value;
        }
    }
}
