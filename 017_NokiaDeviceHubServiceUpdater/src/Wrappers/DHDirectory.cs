using System.IO;

namespace Nokia.DeviceHub.Service.Updater.Wrappers
{
    /// <summary>
    /// IDirectory over System.IO.Directory.
    /// </summary>
    public class DHDirectory : IDirectory
    {
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }
    }
}
