using System;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Utilities.Storage
{
    /// <summary>
    /// Interface to mark all storage devices.
    /// </summary>
    public interface IStorage : IDisposable
    {
        /// <summary>
        /// Write text to a storage
        /// </summary>
        /// <param name="filename">filename to use for storage</param>
        /// <param name="text">text to write</param>
        /// <param name="encrypt">encrypt store? true by defaul</param>
        /// <returns></returns>
        InternalErrorCode Write(string filename, string text, bool encrypt = true);

        /// <summary>
        /// Read string stored in file
        /// </summary>
        /// <param name="filename">filename to use</param>
        /// <param name="decrypt">decrypt? true by default</param>
        /// <param name="largeFile">presence of large image</param>
        /// <returns>Stored string</returns>
        string Read(string filename, bool decrypt = true, bool base64Decode = false);

        /// <summary>
        /// Delete a store
        /// </summary>
        /// <param name="filename">filename to remove</param>
        void Delete(string filename);

        /// <summary>
        /// Checks if a store already exists
        /// </summary>
        /// <param name="filename">filename to check</param>
        /// <returns>If store exists</returns>
        bool StoreExists(string filename);
    }
}
