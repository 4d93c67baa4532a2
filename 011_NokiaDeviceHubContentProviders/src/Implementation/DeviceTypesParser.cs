using System.Collections.Generic;
using System.Xml.Linq;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// This class parses device type table to get list of device types of devices that DHWM should connect with
    /// </summary>
    public class DeviceTypesParser : IDeviceTypesParser
    {
        /// <summary>
        /// Only d elements directly under a ds element, at any depth, are read.
        /// </summary>
        private const string DEVICES_TAG = "ds";
        private const string DEVICE_TAG = "d";

        /// <summary>
        /// Parses xml document in the string to list of device types
        /// </summary>
        /// <param name="value">XML with list of devices</param>
        /// <returns>Device types list</returns>
        public List<string> Parse(string value)
        {
            // Any parse failure, including a null or malformed string, yields an empty list
            // instead of an exception.
            try
            {
                XDocument doc = XDocument.Parse(value);
                return this.Parse(doc);
            }
            catch
            {
                return new List<string>();
            }
        }

        private List<string> Parse(XDocument doc)
        {
            List<string> list = new List<string>();
            IEnumerable<XElement> elements = doc.Descendants(DEVICES_TAG).Elements(DEVICE_TAG);
            foreach (var element in elements)
            {
                // The cast takes the element's text, so an empty element adds "". Duplicates are
                // kept.
                list.Add((string)element);
            }
            return list;
        }
    }
}
