/*
 * Hands out two lazily created IStorage singletons, a shared store and a local store. Each is
 * built on its first request and reused by every later call.
 */
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows;

namespace Nokia.Noa.Utilities.Storage
{
    public static class StorageFactory
    {
        private static IStorage _sharedStore = null;
        private static IStorage _localStore = null;

        public static IStorage SharedStore()
        {
            // The store is created only while the field is still null, so all callers share one
            // object per store.
            if (_sharedStore == null)
            {
                _sharedStore = new SharedStoreApollo();
            }
            return _sharedStore;
        }

        public static IStorage LocalStore()
        {
            if (_localStore == null)
            {
                _localStore = new ApplicationStorage();
            }
            return _localStore;
        }
    }
}
