using System.IO;

namespace Nokia.DeviceHub.Service.Updater.Wrappers
{
    /// <summary>
    /// IFile over System.IO.File.
    /// </summary>
    public class DHFile : IFile
    {
        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        public Stream Create(string path)
        {
            return File.Create(path);
        }

        public StreamReader OpenText(string path)
        {
            return File.OpenText(path);
        }
    }
}
