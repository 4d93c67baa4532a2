using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Utilities.Storage
{
    /// <summary>
    /// The store shared by every application on the phone that uses the SDK (Windows Phone 8): the
    /// signed-in account's tokens and user data live here, so one sign-in serves all of them. Files
    /// are kept in one folder outside the applications' own storage, encrypted (AES, keyed by the
    /// phone's unique id). The folder is NOA_SHARED_STORE_DIR when that setting is given, else
    /// "NoaSharedStore" in the user's local application data.
    /// </summary>
    internal class SharedStoreApollo : IStorage
    {
        /// <summary>The setting naming the shared store's folder.</summary>
        internal const string FolderSetting = "NOA_SHARED_STORE_DIR";

        internal static string Folder
        {
            get
            {
                string configured = Environment.GetEnvironmentVariable(FolderSetting);
                if (!string.IsNullOrEmpty(configured))
                {
                    return configured;
                }
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NoaSharedStore");
            }
        }

        InternalErrorCode IStorage.Write(string filename, string text, bool encrypt)
        {
            try
            {
                Directory.CreateDirectory(Folder);
                string data = encrypt ? NoaCryptor.Encrypt(text, Key()) : text;
                // Written beside and moved into place, so a reader in another app or thread never sees half an entry.
                string path = PathOf(filename);
                string partial = path + "." + Guid.NewGuid().ToString("N") + ".part";
                File.WriteAllText(partial, data ?? string.Empty, Encoding.UTF8);
                File.Move(partial, path, true);
                return InternalErrorCode.E_OK;
            }
            catch (UnauthorizedAccessException)
            {
                return InternalErrorCode.E_DISK_ACCESS_DENIED;
            }
            catch (IOException ex)
            {
                // ERROR_DISK_FULL / ERROR_HANDLE_DISK_FULL, or ENOSPC
                int code = ex.HResult & 0xFFFF;
                if (code == 0x70 || code == 0x27 || code == 28)
                {
                    return InternalErrorCode.E_INSUFFICIENT_DISK_SPACE;
                }
                return InternalErrorCode.E_DISK_GENERAL_ERROR;
            }
        }

        string IStorage.Read(string filename, bool decrypt, bool largeFile)
        {
            string path = PathOf(filename);
            // A missing entry reads as empty text: callers test IsNullOrEmpty or split the text.
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            string data = File.ReadAllText(path, Encoding.UTF8);
            return decrypt ? NoaCryptor.Decrypt(data, Key()) : data;
        }

        void IStorage.Delete(string filename)
        {
            string path = PathOf(filename);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        bool IStorage.StoreExists(string filename)
        {
            return File.Exists(PathOf(filename));
        }

        void IDisposable.Dispose()
        {
        }

        private static string PathOf(string filename)
        {
            // Store names may carry folders written with '\'; they become one flat file name.
            return Path.Combine(Folder, filename.Replace('\\', '_').Replace('/', '_'));
        }

        private static byte[] Key()
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(Encoding.Unicode.GetBytes(PhoneInformation.DeviceUniqueId));
            }
        }
    }
}
