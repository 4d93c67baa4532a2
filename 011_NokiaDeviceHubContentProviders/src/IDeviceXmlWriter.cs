/*
 * Contract that writes a read-only device list as XML into a caller-supplied stream.
 */
using System.Collections.Generic;
using Nokia.DeviceHub.Models;
using System.IO;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceXmlWriter
    {
        void WriteToStream(IReadOnlyList<IDevice> devices, Stream streamToWrite);
    }
}
