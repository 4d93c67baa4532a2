/*
 * Wraps one IStorage chosen by NoaStorageType at construction, so every later call goes to that
 * store. Typed Read and Write convert objects to and from text with NoaSerializable, while the
 * string variants, Delete and FileExists forward straight to the store with the caller's flags.
 */
using Nokia.Noa.Sdk.Interface.Private;
using Nokia.Noa.Sdk.Utilities.Storage;
using System;

namespace Nokia.Noa.Sdk.Utilities
{
    internal class StorageHandler
    {
        IStorage store;

        internal StorageHandler(NoaStorageType storetype)
        {
            // CurrentUser and AllUsers get an application store with the matching Permissions;
            // Shared gets the shared store.
            switch (storetype)
            {
                case NoaStorageType.CurrentUser:
                    store = StorageFactory.GetApplicationStore(Permissions.CurrentUser);
                    break;
                case NoaStorageType.AllUsers:
                    store = StorageFactory.GetApplicationStore(Permissions.AllUsers);
                    break;
                case NoaStorageType.Shared:
                    store = StorageFactory.GetSharedStore();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns null, the default of a class type, when the stored text is null or empty or
        /// fails to deserialize, so callers check for null instead of catching.
        /// </summary>
        internal T Read<T>(string filename, bool isSecure = false, bool decrypt = true) where T : class, new()
        {
            string content = store.Read(filename, isSecure, decrypt);
            T item = default(T);
            if (!string.IsNullOrEmpty(content))
            {
                try
                {
                    NoaSerializable serializer = new NoaSerializable();
                    item = serializer.Deserializer<T>(content);
                   
                }
                catch (Exception e)
                {
                    // The error is logged and swallowed, so a corrupt file reads like a missing
                    // one.
                    Logger.Log(this, "Builtin deserializer failed due to : " + e.Message + " " + e.StackTrace);
                    item = default(T);
                }
            }

            return item;
        }

        internal string ReadAsString(string filename, bool isSecure = false, bool decrypt = true)
        { 
            return store.Read(filename, isSecure, decrypt);  
        }



        /// <summary>
        /// A null item writes nothing, leaving any existing file as it was.
        /// </summary>
        internal void Write<T>(T item, string filename, bool isSecure = false, bool encrypt = true) where T : class, new()
        {
            if (item != null)
            {
                NoaSerializable serializer = new NoaSerializable();
                string stringItem = serializer.Serializer<T>(item);
                store.Write(filename, stringItem, isSecure, encrypt); 
            }
        }

        internal void WriteAsString(string content, string filename, bool isSecure = false, bool encrypt = true)
        {
            store.Write(filename, content, isSecure, encrypt);
        }

        internal bool Delete(string filename, bool isSecure = false)
        {
            return store.Delete(filename, isSecure);
        }

        internal bool FileExists(string filename, bool isSecure = false)
        {
            return store.FileExists(filename, isSecure);
        }
    }
}
