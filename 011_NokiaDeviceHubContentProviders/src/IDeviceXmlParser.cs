/*
 * Contract that parses a DeviceList from either a string or a stream.
 */
using Nokia.DeviceHub.Models.Implementation;
using System.IO;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceXmlParser
    {
        DeviceList Parse(string input);
        DeviceList Parse(Stream input);
    }
}
