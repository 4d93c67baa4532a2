/*
 * Contract that writes a read-only capability list as XML into a caller-supplied stream.
 */
using System.Collections.Generic;
using Nokia.DeviceHub.Models;
using System.IO;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface ICapabilityXmlWriter
    {
        void WriteToStream(IReadOnlyList<ICapability> capabilities, Stream streamToWrite);
    }
}
