using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Threading.Tasks;
namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Class to handle all core interfaces in the SDK.
    /// </summary>
    internal class CoreHandler
    {
        /// <summary>
        /// Save the current session details to the current user's storage.
        /// </summary>
        /// <returns>Success of failure</returns>
        protected bool SaveSessionDetails<T>(Account account, TaskCompletionSource<T> taskCompletionSource=null)
        {
            bool retVal = true;

            // 1. Store the session details
            try
            {
                // Details go to the current user's storage under the configured store name.
                StorageHandler storageHandler = new StorageHandler(NoaStorageType.CurrentUser);
                storageHandler.Write<Account>(account, ClientConfiguration.NoaStoreName, true, true);
            }
            catch (NoaInternalException nx)
            {
                retVal = false;
                // Without a task source, failure is reported only through the false return value.
                if (taskCompletionSource != null)
                {
                    // The internal exception is passed through unchanged so the waiting task sees
                    // its original error code.
                    taskCompletionSource.SetException(nx);
                }
            }
            catch (Exception)
            {
                retVal = false;
                if (taskCompletionSource != null)
                {
                    // Any other failure is reported as a generic IO error, and the original
                    // exception is not kept as the inner exception.
                    taskCompletionSource.SetException(new NoaInternalException(NoaErrorPrivate.GenericIOError));
                }
            }

            return retVal;
        }

    }
}
