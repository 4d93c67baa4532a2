/*
 * Keeps one process-wide handler that persists two things: the shared data, serialized under the
 * key "sso_share" in the shared store, and the session account, kept in the local application
 * store. The static shared data is null until CheckOutSharedStore reads non-empty text or
 * RecreateStorage replaces it, so one of these must run before WriteToSharedStore. Write methods
 * return null on success and an ErrorData built from the storage status otherwise.
 */
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Utilities.Storage;
using Nokia.Dormevo.Sdk.Data;

namespace Nokia.Noa.Sdk.Core
{
    internal partial class PersistentDataHandler
    {
        /// <summary>
        /// Created on the first read of Instance, with no locking around the check.
        /// </summary>
        private static PersistentDataHandler _instance;
        private ClientSession _clientSession;
        /// <summary>
        /// Static, so it is held for the whole process rather than per instance.
        /// </summary>
        private static SharedStoreData _sharedData;

        internal static PersistentDataHandler Instance
        {
            get { return _instance ?? (_instance = new PersistentDataHandler()); }
        }

        internal ClientSession Session
        {
            get { return _clientSession ?? (_clientSession = new ClientSession()); }
        }

        internal SharedStoreData SharedData
        {
            get { return _sharedData; }
        }

        /// <summary>
        /// Replaces any current shared data with a new object and stores it at once.
        /// </summary>
        internal ErrorData RecreateStorage()
        {
            _sharedData = new SharedStoreData();
            return WriteToSharedStore();
        }

        internal ErrorData WriteToSharedStore()
        {
            using (IStorage sharedStorage = StorageFactory.SharedStore())
            {
                var status = sharedStorage.Write("sso_share", _sharedData.Serialize(), true);
                if (status != InternalErrorCode.E_OK)
                {
                    // A failed write removes the "sso_share" entry entirely before the status is
                    // wrapped.
                    sharedStorage.Delete("sso_share");
                    var error = new ErrorData();
                    error.InitializeWith(status);
                    return error;
                }
            }
            return null;
        }

        internal bool CheckOutSharedStore(bool decrypt = true)
        {
            using (IStorage sharedStore = StorageFactory.SharedStore())
            {
                var data = sharedStore.Read("sso_share", decrypt, false);
                // True means nothing was stored, in which case the existing shared data stays as
                // it was.
                var result = string.IsNullOrEmpty(data);
                if (result == false)
                {
                    _sharedData = SharedStoreData.DeSerialize(data);
                }
                return (result == false);
            }
        }

        internal ErrorData WriteToApplicationStore()
        {
            using (IStorage localStore = StorageFactory.LocalStore())
            {
                // Reads the field rather than Session, so the session must already have been
                // created.
                var status = localStore.Write(ClientConfig.ApplicationStoreName, _clientSession.Account.Serialise(), true);
                if (status != InternalErrorCode.E_OK)
                {
                    var error = new ErrorData();
                    error.InitializeWith(status);
                    return error;
                }
            }
            return null;
        }

        internal string ReadApplicationStore()
        {
            using (IStorage localStore = StorageFactory.LocalStore())
            {
                // Hands back raw stored text; deserializing it is left to the caller.
                return localStore.Read(ClientConfig.ApplicationStoreName, true, false);
            }
        }
    }
}
