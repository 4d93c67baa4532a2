// Stand-in for Windows.Security.Credentials.PasswordVault (Windows Runtime): the app's credentials,
// kept in Credentials/vault.json under the stand-in's data folder (see ApplicationData).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Windows.Storage;

namespace Windows.Security.Credentials
{
    public sealed class PasswordVault
    {
        private static readonly object FileLock = new object();

        public void Add(PasswordCredential credential)
        {
            if (credential == null || string.IsNullOrEmpty(credential.Resource) || string.IsNullOrEmpty(credential.UserName))
            {
                throw new ArgumentException("A credential needs a resource and a user name.", "credential");
            }

            lock (FileLock)
            {
                var all = Load();
                all.RemoveAll(c => Same(c, credential.Resource, credential.UserName));
                all.Add(new PasswordCredential(credential.Resource, credential.UserName, credential.Password));
                Save(all);
            }
        }

        public void Remove(PasswordCredential credential)
        {
            lock (FileLock)
            {
                var all = Load();
                if (all.RemoveAll(c => Same(c, credential.Resource, credential.UserName)) == 0)
                {
                    throw NotFound();
                }

                Save(all);
            }
        }

        public PasswordCredential Retrieve(string resource, string userName)
        {
            lock (FileLock)
            {
                var found = Load().FirstOrDefault(c => Same(c, resource, userName));
                if (found == null)
                {
                    throw NotFound();
                }

                return found;
            }
        }

        private static bool Same(PasswordCredential credential, string resource, string userName)
        {
            return string.Equals(credential.Resource, resource, StringComparison.OrdinalIgnoreCase)
                && string.Equals(credential.UserName, userName, StringComparison.OrdinalIgnoreCase);
        }

        private static Exception NotFound()
        {
            return new Exception("Element not found.") { HResult = unchecked((int)0x80070490) };
        }

        private static string FilePath
        {
            get { return Path.Combine(ApplicationData.Current.RootPath, "Credentials", "vault.json"); }
        }

        private static List<PasswordCredential> Load()
        {
            if (!File.Exists(FilePath))
            {
                return new List<PasswordCredential>();
            }

            return JsonSerializer.Deserialize<List<PasswordCredential>>(File.ReadAllText(FilePath)) ?? new List<PasswordCredential>();
        }

        private static void Save(List<PasswordCredential> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
    }
}
