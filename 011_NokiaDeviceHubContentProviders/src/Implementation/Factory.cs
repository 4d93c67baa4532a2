using System.IO.IsolatedStorage;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Factory class that enables client code to get a fully functional IDataStorage.
    /// </summary>
    public class Factory
    {
        /// <summary>
        /// Builds a XML working IDataStorage instance.
        /// </summary>
        /// <returns>IDataStorage instance.</returns>
        public IDataStorage BuildXmlDataStorage()
        {
            // Uses the app's isolated store, which is disposed along with the
            // DHIsolatedStorageFile wrapper.
            return new DataStorageXml(
                new DHIsolatedStorageFile(IsolatedStorageFile.GetUserStoreForApplication()),
                new DeviceXmlParser(),
                new DeviceXmlWriter(),
                new MarketplaceCollectionXmlParser(new RuleSetParser(), new DeviceTypesParser()));
        }
    }
}
