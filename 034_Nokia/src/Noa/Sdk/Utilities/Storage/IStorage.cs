using System;
using System.Runtime.InteropServices;
using Nokia.Noa.Sdk.Common;
using Windows.Storage;

namespace Nokia.Noa.Sdk.Utilities.Storage
{
    /// <summary>
    /// Permission enumeration
    /// </summary>
    internal enum Permissions
    {
        /// <summary>
        /// AllUsers
        /// This Enum value is thrown where ApplicationData is used
        /// </summary>
        AllUsers,

        ///<summary>
        /// Reference this to store data in to some application specific environment variable
        /// In Windows this is in %LOCALAPPDATA%\packages\
        ///</summary>
        CurrentUser
    }


    /// <summary>
    /// Wraps the Storage class. All the Storage classes implements this interface.
    /// </summary>
    internal interface IStorage
    {
        /// <summary>
        /// The filename or the file identifier for that data
        /// </summary>
        /// <param name="filename">file name</param>
        /// <param name="isSecure">false by default</param>
        /// <param name="decrypt">true by default</param>
        /// <returns>for given filename returns its content</returns>
        string Read(string filename, bool isSecure = false, bool decrypt = true);

        /// <summary>
        /// This method writes content to a file.
        /// </summary>
        /// <param name="filename">filename </param>
        /// <param name="contents">file contents</param>
        /// <param name="isSecure">false by default</param>
        /// <param name="encrypt">true by default</param>
        void Write(string filename, string contents, bool isSecure = false, bool encrypt = true);

        /// <summary>
        /// This method removes file and its contents specified by filename
        /// </summary>
        /// <param name="filename">file name </param>
        /// <param name="isSecure">false by default</param>
        /// <returns>true if file deleted else false</returns>
        bool Delete(string filename, bool isSecure = false);

        /// <summary>
        /// This method check whether a file exists or not in the storage location
        /// </summary>
        /// <param name="filename">file name </param>
        /// <param name="isSecure">false by default</param>
        /// <returns>true if file exists else false</returns>
        bool FileExists(string filename, bool isSecure = false);
    }
}
