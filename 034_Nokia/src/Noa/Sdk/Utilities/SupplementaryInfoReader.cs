/*
 * Keeps one process-wide SupplementaryInfo record, holding the device-to-server time offset and a
 * device info hash, behind a lazily created singleton. The first access to Instance takes a lock
 * and starts an asynchronous read of the stored record from all-users storage. It installs a blank
 * record at once, which the read's continuation replaces only if a stored record came back. Each
 * property setter changes the shared record and queues a background write of the whole record
 * under the same storage key.
 */
using Nokia.Noa.Sdk.Data;
using System;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Singleton class for holding the supplementary info
    /// Members:
    /// _suppInfo - supplement info class object instance 
    /// Functions:
    /// Instance - returns the local instance
    /// </summary>
    internal sealed class SupplementaryInfoReader
    {
        /// <summary>
        /// The private constructor leaves Instance as the only way to obtain the object.
        /// </summary>
        private SupplementaryInfoReader() { }

        // Data members
        private static volatile SupplementaryInfoReader instance;
        /// <summary>
        /// Serializes first-time creation so the storage read is started only once.
        /// </summary>
        private static object syncRoot = new Object();
        
        /// <summary>
        /// Volatile because the continuation replaces this record from a thread-pool thread while
        /// property getters read it on other threads.
        /// </summary>
        private static volatile SupplementaryInfo _suppInfo;

        /// <summary>
        /// Returns supplemantary instance
        /// </summary>
        public static SupplementaryInfoReader Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Re-checked inside the lock so that two threads passing the outer check
                        // do not both create an instance.
                        if (instance == null)
                        {
                            instance = new SupplementaryInfoReader();
                            try
                            {
                                // Read supplementary info file
                                if (_suppInfo == null)
                                {
                                    Task<SupplementaryInfo> suppTask = ReadSuppInfoContent();
                                    // The read finishes asynchronously, so the blank default
                                    // assigned below is usually what callers see first; it is
                                    // replaced when the continuation runs and a stored record was read.
                                    suppTask.ContinueWith(async (task) =>
                                    {
                                        // If the read faulted, Result throws inside the
                                        // continuation and the blank default stays in place.
                                        SupplementaryInfo stored = suppTask.Result;
                                        if (stored != null)
                                        {
                                            _suppInfo = stored;
                                        }
                                    });
                                }
                            }
                            catch
                            {
                                // This catch covers only failures in starting the read, not
                                // failures of the read itself.
                                _suppInfo = null;
                            }

                            // Guarantees a non-null record before Instance returns, since the
                            // stored one usually arrives later.
                            if (_suppInfo == null)
                            {
                                _suppInfo = new SupplementaryInfo();
                            }
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns computed device to server time difference
        /// </summary>
        internal TimeSpan DeviceToServerTimeOffset
        {
            get
            {
                // Returns whatever record is current, which is the blank default's value until the
                // stored record is loaded.
                return _suppInfo.DeviceToServerTimeOffset;
            }
            set
            {
                _suppInfo.DeviceToServerTimeOffset = value;
                // The write runs in the background, so the setter returns before the value is on
                // disk.
                UpdateSuppInfoToStore();
            }
        }

        /// <summary>
        /// Returns the device's info hash value
        /// </summary>
        internal string DeviceInfoHash
        {
            get
            {
                // A missing hash is reported as an empty string, so callers never see null.
                if (_suppInfo.DeviceInfoHash != null)
                {
                    return _suppInfo.DeviceInfoHash;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                _suppInfo.DeviceInfoHash = value;
                UpdateSuppInfoToStore();
            }
        }

        private static async Task<SupplementaryInfo> ReadSuppInfoContent()
        {
            StorageHandler store = new StorageHandler(NoaStorageType.AllUsers);
            SupplementaryInfo suppData = new SupplementaryInfo();

            // The synchronous storage read is moved to the thread pool so the caller of Instance
            // is not blocked.
            suppData = await System.Threading.Tasks.Task.Run<SupplementaryInfo>(() =>
            {
                return store.Read<SupplementaryInfo>(
                    "supplementaryinfo", false, true);
            });

            return suppData;
        }

        private void UpdateSuppInfoToStore()
        {
            try
            {
                Task.Run(() =>
                {
                    StorageHandler store = new StorageHandler(NoaStorageType.AllUsers);
                    // Writes whatever _suppInfo holds when the task runs, so several quick sets
                    // may each write the latest record.
                    store.Write<SupplementaryInfo>(_suppInfo, "supplementaryinfo", false, true);
                });
            }
            catch
            {

            }
        }
    }
}
