using System.Collections.Generic;

namespace Nokia.DeviceHub.Common
{
    /// <summary>
    /// Discovered device; Type, name and address are strings, and BackingObjects keeps raw
    /// discovery data.
    /// </summary>
    public interface IPeerInformation
    {
        /// 
        /// friendly name
        /// 
        string FriendlyName { get; }

        ///
        /// mac address
        ///
        string MacAddress { get; }

        /// 
        /// service type
        /// 
        string Type { get; }

        /// 
        /// list of raw backing objects
        /// 
        List<object> BackingObjects { get; }
    }
}
