/*
 * Wraps file copy, creation and opening a file as text behind an interface, with
 * System.IO.File-style signatures.
 */
using System.IO;

namespace Nokia.DeviceHub.Service.Updater.Wrappers
{
    public interface IFile
    {
        void Copy(string sourceFileName, string destFileName, bool overwrite);
        Stream Create(string path);
        StreamReader OpenText(string path);
    }
}
