/*
 * Signs out by deleting the stored account from current-user storage and returns whether that
 * delete succeeded.
 */
using Windows.UI.Popups;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;


namespace Nokia.Noa.Sdk.Core
{
    internal class SignOutController : BaseController
    {
        internal bool SignOut()
        {
            var storage = new StorageHandler(NoaStorageType.CurrentUser);
            return(storage.Delete(ClientConfiguration.NoaStoreName, true));    
        }
    }
}
