using System;
using System.IO;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// Opens files shipped in the app package (the folder the app runs from); null where none exists.
    /// </summary>
    public class PackageResourceProvider : IResourceProvider
    {
        public Stream GetResourceStream(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, path);
            return File.Exists(full) ? File.OpenRead(full) : null;
        }
    }
}
