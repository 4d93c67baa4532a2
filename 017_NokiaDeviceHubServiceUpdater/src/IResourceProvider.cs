/*
 * Hides behind an interface how a stream is opened for a resource identified by a path string.
 */
using System.IO;

namespace Nokia.DeviceHub.Service.Updater
{
    public interface IResourceProvider
    {
        Stream GetResourceStream(string path);
    }
}
