/*
 * Implements IStorage over the application's isolated storage, reading and writing text as whole
 * files. Each call opens and disposes its own store, so nothing is kept between calls.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Nokia.Dormevo.Sdk.Utilities
{
    internal class ApplicationStorage : IStorage
    {
        void IStorage.Write(string filename, string text)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {             
                //If the file name contains a directory, create the top-level one.
                if (filename.IndexOf("\\") > -1)
                {
                    // Only folders[0] is created; for example, "logs" for "logs\\day\\a.txt".
                    string[] folders = filename.Split('\\');

                    store.CreateDirectory(folders[0]); 
                }

                 // FileMode.Create replaces any existing file, so after Write the file holds
                 // exactly the given text.
                 using (StreamWriter fileStream = new StreamWriter(store.OpenFile(filename, FileMode.Create, FileAccess.Write)))
                 {
                    fileStream.Write(text);
                 }
            }
        }

        string IStorage.Read(string filename)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(filename))
                {
                    using (StreamReader reader = new StreamReader(store.OpenFile(filename, FileMode.Open)))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }

            // if the file doesn't exist, return a null string
            return null;
        }

        /// <summary>
        /// A missing file is simply skipped.
        /// </summary>
        void IStorage.Delete(string filename)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(filename))
                {
                    store.DeleteFile(filename);
                }
            }
        }

        bool IStorage.StoreExists(string filename)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return store.FileExists(filename);
            }
        }

        /// <summary>
        /// This storage produces no key; the caller always receives null.
        /// </summary>
        void IStorage.GenerateEncryptionKey(out byte[] key)
        {
            key = null;
        }

        /// <summary>
        /// Nothing to release, because every method disposes the store it opened.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
}
