/*
 * Contract that parses one string into a list of device type strings.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceTypesParser
    {
        List<string> Parse(string value);
    }
}
