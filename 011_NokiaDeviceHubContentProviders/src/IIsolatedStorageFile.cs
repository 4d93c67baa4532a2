/*
 * Abstraction of isolated storage file operations: open with a FileMode, create, check existence,
 * list file names, create folders and delete files.
 */
using System.IO;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IIsolatedStorageFile
    {
        Stream OpenFile(string path, FileMode mode);
        Stream CreateFile(string path);
        bool FileExists(string path);
        string[] GetFileNames(string path);
        void CreateFolder(string path);
        void DeleteFile(string path);
    }
}
