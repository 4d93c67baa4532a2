using System;

namespace Nokia.Analytics.Internal.Platform.Storage
{
    /// <summary>
    /// Factory class used to create a platform specific Directory object
    /// </summary>
    static class PlatformDirectoryFactory
    {
        /// <summary>
        /// Application selects PlatformDirectoryWP8; OEM selects the device-maker storage handled
        /// by PlatformDirectoryWP8OEM.
        /// </summary>
        public enum StorageType { Application, OEM }

        #region Methods
        /// <summary>
        /// Create a new Directory object according to the platform
        /// </summary>
        /// <returns>Directory object</returns>
        public static IPlatformDirectory GetBaseDirectory(StorageType storageType)
        {
            IPlatformDirectory directory = null;

            switch(storageType)
            {
                case StorageType.Application:
                    directory = new PlatformDirectoryWP8();
                    break;
                case StorageType.OEM:
                    directory = new PlatformDirectoryWP8OEM();
                    break;
                // Integer values cast to StorageType outside the two named members reach this
                // branch.
                default:
                    throw new ArgumentOutOfRangeException("storageType", "Invalid storage type.");
            }      


            return directory;
        }
        #endregion
    }
}
