/*
 * Implements IStorage on top of the per-application isolated store, opening and disposing a fresh
 * store on every call, so the class holds no state between calls. Write can encrypt the text with
 * NoaAppStoreCryptor, using a key derived from the device's unique id, after appending a version
 * marker; Read reverses this and checks that marker. Backslash-separated file names are rebuilt
 * into store paths with "." segments dropped, and missing folders are created before writing.
 * Write and Read turn failures into NAC log events and return values instead of throwing; Delete
 * and StoreExists let exceptions propagate.
 */
namespace Nokia.Noa.Utilities.Storage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Security.Cryptography;
    using System.Text;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Sdk.Utilities.NAC;

    /// <summary>
    /// A storage manager for application store
    /// </summary>
    internal class ApplicationStorage : IStorage, IDisposable
    {
        InternalErrorCode IStorage.Write(string filename, string text, bool encrypt)
        {
            string exceptionName = string.Empty;

            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Only the plain text is measured, in UTF-8 bytes; the encrypted form written
                    // when encrypt is set is longer, because of the hash, marker and base64
                    // expansion.
                    int availableSpace = Encoding.UTF8.GetByteCount(text);
                    long availableStoreSpace = store.AvailableFreeSpace;

                    // A store with zero free bytes is refused even when the text is empty.
                    if (availableStoreSpace == 0
                        || availableStoreSpace < availableSpace)
                    {                        
                        return InternalErrorCode.E_INSUFFICIENT_DISK_SPACE;
                    }

                    string filePath = this.GenerateFilePath(filename);

                    // The folder is only built when the file is new, since an existing file
                    // implies its folder already exists.
                    if (!store.FileExists(filePath))
                    {
                        string folderPath = this.GenerateFolderPath(filename);

                        if (!string.IsNullOrEmpty(folderPath))
                        {
                            // A file name with no backslash yields an empty folder path, so the
                            // file is written at the store root and no directory is created.
                            store.CreateDirectory(folderPath);
                        }
                    }

                    // FileMode.Create truncates an existing file, so a shorter new text leaves no
                    // bytes of the old content behind.
                    using (StreamWriter sw = new StreamWriter(store.OpenFile(filePath, FileMode.Create, FileAccess.Write)))
                    {
                        string data = text;

                        if (encrypt)
                        {
                            byte[] key;

                            this.GenerateEncryptionKey(out key);

                            // The marker is added before encryption so that Read can tell, after
                            // decrypting, that the content came from this method.
                            data = NoaAppStoreCryptor.Encrypt(text + Constants.AppStore_Encryption_Version, key);
                        }

                        sw.Write(data);
                    }
                }                
            }
            catch (System.IO.DirectoryNotFoundException directoryNotFoundException)
            {
                // The IO catches are ordered from derived to base types because the first matching
                // catch wins; each one only records the type name, which is logged after the try
                // block.
                exceptionName = directoryNotFoundException.GetType().Name;
            }
            catch (System.IO.EndOfStreamException endOfStreamException)
            {
                exceptionName = endOfStreamException.GetType().Name;
            }
            catch (System.IO.FileLoadException fileLoadException)
            {
                exceptionName = fileLoadException.GetType().Name;
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                exceptionName = fileNotFoundException.GetType().Name;
            }
            catch (System.IO.PathTooLongException pathTooLongException)
            {
                exceptionName = pathTooLongException.GetType().Name;
            }
            catch (System.IO.IOException ioException)
            {
                exceptionName = ioException.GetType().Name;
            }
            catch (IsolatedStorageException isolatedStorageException)
            {
                exceptionName = isolatedStorageException.GetType().Name;
            }
            catch (Exception exp)
            {
                // Any other exception is reported as a system error and returns at once, skipping
                // the disk-error log below.
                NoaUtility.SendSystemErrorNacEvent(exp);
                return InternalErrorCode.E_DISK_GENERAL_ERROR;
            }
            
            // A non-empty name means one of the IO or isolated-storage catches ran.
            if (!string.IsNullOrEmpty(exceptionName))
            {
                Dictionary<string, string> nacDic = new Dictionary<string, string>();
                nacDic.Add("int_errdisk_diskerror", exceptionName);
                NacLogger.Log("int_errdisk", nacDic);
                return InternalErrorCode.E_DISK_GENERAL_ERROR;                
            }
            else
            {
                return InternalErrorCode.E_OK;
            }
        }

        /// <summary>
        /// Returns null when the file is missing or when reading throws; otherwise returns the
        /// stored text, decrypted when possible.
        /// </summary>
        string IStorage.Read(string filename, bool decrypt, bool largeFile)
        {
            try
            {
                string filePath = this.GenerateFilePath(filename);

                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (store.FileExists(filePath))
                    {
                        using (StreamReader sr = new StreamReader(store.OpenFile(filePath, FileMode.Open)))
                        {
                            string data = sr.ReadToEnd();

                            if (decrypt)
                            {
                                byte[] key;

                                this.GenerateEncryptionKey(out key);

                                string decryptStr = NoaAppStoreCryptor.Decrypt(data, key);

                                // If decryption yields empty text or the marker is missing,
                                // control falls through and the raw file content is returned, so a
                                // file written without encryption still reads back.
                                if (!string.IsNullOrEmpty(decryptStr) && decryptStr.EndsWith(Constants.AppStore_Encryption_Version))
                                {
                                    // Example: with a 3-character marker, a 13-character result
                                    // "hello world" plus marker becomes "hello world".
                                    decryptStr = decryptStr.Remove(decryptStr.Length - Constants.AppStore_Encryption_Version.Length);
                                    return decryptStr;
                                }
                            }

                            return data;
                        }
                    }
                }                
            }
            catch (IsolatedStorageException isolatedStorageException)
            {
                Dictionary<string, string> nacDic = new Dictionary<string, string>();
                nacDic.Add("int_errdisk_diskerror", isolatedStorageException.GetType().Name);
                NacLogger.Log("int_errdisk", nacDic);
            }
            catch (Exception exp)
            {
                NoaUtility.SendSystemErrorNacEvent(exp);
            }

            return null;
        }

        /// <summary>
        /// Deleting a missing file does nothing; store errors are not caught here.
        /// </summary>
        void IStorage.Delete(string filename)
        {
            string filePath = this.GenerateFilePath(filename);

            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(filePath))
                {
                    store.DeleteFile(filePath);
                }
            }            
        }

        bool IStorage.StoreExists(string filename)
        {
            string filePath = this.GenerateFilePath(filename);

            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return store.FileExists(filePath);
            }            
        }

        /// <summary>
        /// The key is the SHA-1 hash of the device id's UTF-16 bytes, 20 bytes long, so Write and
        /// Read on the same device derive the same key. If reading the id or hashing throws, the
        /// error is reported and key keeps the value set on the first line.
        /// </summary>
        private void GenerateEncryptionKey(out byte[] key)
        {
            key = Convert.FromBase64String(string.Empty);

            try
            {
                byte[] deviceId = System.Text.Encoding.Unicode.GetBytes(Nokia.Noa.Sdk.Utilities.PhoneInformation.DeviceUniqueId);

                using (SHA1 sha1 = new SHA1Managed())
                {
                    key = sha1.ComputeHash(deviceId);
                }

            }
            catch (Exception exp)
            {
                Nokia.Noa.Sdk.Utilities.NoaUtility.SendSystemErrorNacEvent(exp);
            }
        }

        /// <summary>
        /// Example: "a\.\b\file.txt" splits into ["a", ".", "b", "file.txt"]; the last item and the
        /// "." are skipped, leaving "a" and "b" joined with Path.Combine.
        /// </summary>
        private string GenerateFolderPath(string filename)
        {
            string folderPath = string.Empty;

            // Assumption: Parent folder name/ File name does not have "\" string
            if (filename.IndexOf("\\") > -1)
            {
                string[] paths = filename.Split(new char[] { '\\' });

                // Ommit files from folder path generation (* it should be last item in the array)
                for (int currentPath = 0; currentPath < paths.Length - 1; currentPath++)
                {
                    if (paths[currentPath].CompareTo(".") != 0)
                    {
                        folderPath = Path.Combine(folderPath, paths[currentPath]);
                    }
                }
            }

            return folderPath;
        }

        /// <summary>
        /// Same split as GenerateFolderPath but keeps the last segment, so "a\.\b\file.txt" becomes
        /// "a", "b" and "file.txt" joined with Path.Combine; a name with no backslash is returned
        /// unchanged.
        /// </summary>
        private string GenerateFilePath(string filename)
        {
            string filePath = filename;

            // Assumption: Parent folder name/ File name does not have "\" string
            if (filename.IndexOf("\\") > -1)
            {
                string[] paths = filename.Split(new char[] { '\\' });

                filePath = string.Empty;

                foreach (string path in paths)
                {
                    if (path.CompareTo(".") != 0)
                    {
                        filePath = Path.Combine(filePath, path);
                    }
                }
            }

            return filePath;
        }

        /// <summary>
        /// Nothing to release, since each operation disposes its own store.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
}
