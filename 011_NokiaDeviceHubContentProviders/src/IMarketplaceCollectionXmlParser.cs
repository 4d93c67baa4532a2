/*
 * Contract that parses an IMarketplaceCollection from either a string or a stream.
 */
using System.IO;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IMarketplaceCollectionXmlParser
    {
        IMarketplaceCollection Parse(string input);
        IMarketplaceCollection Parse(Stream input);
    }
}
