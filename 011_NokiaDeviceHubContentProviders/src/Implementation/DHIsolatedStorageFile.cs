/*
 * Wraps an IsolatedStorageFile behind the IIsolatedStorageFile interface and passes each file call
 * straight to the wrapped store. The wrapper owns the store given to its constructor. Disposing
 * the wrapper disposes the store and clears the field, so the wrapper should not be used after
 * that.
 */
using System;
using System.Device.Location;
using System.IO;
using System.IO.IsolatedStorage;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Solution specific implementation of IsolatedStorageFile
    /// </summary>
    public class DHIsolatedStorageFile : IIsolatedStorageFile, IDisposable
    {
        private IsolatedStorageFile isof;

        public DHIsolatedStorageFile(IsolatedStorageFile isoStorageForApp)
        {
            this.isof = isoStorageForApp;
        }

        public Stream OpenFile(string path, FileMode mode)
        {
            return isof.OpenFile(path, mode);
        }

        public Stream CreateFile(string path)
        {
            return isof.CreateFile(path);
        }

        public bool FileExists(string path)
        {
            return isof.FileExists(path);
        }

        public void CreateFolder(string path)
        {
            // Creating the directory only when it is missing makes repeated calls for an existing
            // folder do nothing.
            if (!isof.DirectoryExists(path))
            {
                isof.CreateDirectory(path);
            }
        }

        public string[] GetFileNames(string path)
        {
            return isof.GetFileNames(path);
        }

        public void DeleteFile(string path)
        {
            isof.DeleteFile(path);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check and reset make a second Dispose call do nothing.
                if (isof != null)
                {
                    isof.Dispose();
                    isof = null;
                }
            }
        }
    }
}
