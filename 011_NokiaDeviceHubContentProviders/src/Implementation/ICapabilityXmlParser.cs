/*
 * Contract that parses a list of ICapability from either a string or a stream.
 */
using Nokia.DeviceHub.Models;
using System.Collections.Generic;
using System.IO;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public interface ICapabilityXmlParser
    {
        List<ICapability> Parse(string capabilities);
        List<ICapability> Parse(Stream capabilities);
    }
}
