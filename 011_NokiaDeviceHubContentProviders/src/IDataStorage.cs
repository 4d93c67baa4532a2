/*
 * Keyed storage contract. Device lists and string values are stored and loaded by key, and a
 * master collection is loaded by key. Collections are stored as raw string data by id, and can be
 * listed by id and deleted.
 */
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDataStorage
    {
        void StoreDevices(DeviceList devices, string key);

        DeviceList LoadDevices(string key);

        void StoreKey(string key, string value);

        string LoadKey(string key);

        IMarketplaceCollection LoadMasterCollection(string key);

        void StoreCollection(string data, string id);

        string[] GetCollectionIds();

        void DeleteCollection(string id);
    }
}
