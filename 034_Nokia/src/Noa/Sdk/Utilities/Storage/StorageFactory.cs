/*
 * Hands out IStorage instances that are created on first request and then cached. CurrentUser
 * permission maps to one cached store and any other permission value to a second. The shared store
 * is a third, separate instance, also built with CurrentUser.
 */
namespace Nokia.Noa.Sdk.Utilities.Storage
{
    internal class StorageFactory
    {
        private static IStorage _applicationLocalStore;
        private static IStorage _applicationRoamingStore;
        private static IStorage _sharedStore;

        internal static IStorage GetApplicationStore(Permissions permission = Permissions.CurrentUser)
        {
            if (permission == Permissions.CurrentUser)
            {
                if (_applicationLocalStore == null)
                {
                    _applicationLocalStore = new ApplicationStore(permission);
                }

                return _applicationLocalStore;
            }
            // Every permission value other than CurrentUser gets this one instance, built with
            // whichever value asked first.
            if (_applicationRoamingStore == null)
            {
                _applicationRoamingStore = new ApplicationStore(permission);
            }

            return _applicationRoamingStore;
        }
        internal static IStorage GetSharedStore()
        {
            if (_sharedStore == null)
            {
                _sharedStore = new ApplicationStore(Permissions.CurrentUser);
            }

            return _sharedStore;
        }
    }
}
