/*
 * Wraps directory existence checks and creation behind an interface, with
 * System.IO.Directory-style signatures.
 */
using System.IO;

namespace Nokia.DeviceHub.Service.Updater.Wrappers
{
    public interface IDirectory
    {
        bool Exists(string path);
        DirectoryInfo CreateDirectory(string path);
    }
}
