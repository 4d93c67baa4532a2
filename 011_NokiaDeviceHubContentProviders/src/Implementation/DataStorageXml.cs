namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;

    /// <summary>
    /// This is a data storage that stores devices and key values
    /// to Isolated storage in XML format.
    /// </summary>
    public class DataStorageXml : IDataStorage
    {
        /// <summary>
        /// Key/value pairs go to the application settings store, while devices and collections live
        /// in separate files.
        /// </summary>
        private IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;

        private const string CollectionPath = "collections/";

        private IIsolatedStorageFile isoStorageFile;

        private IDeviceXmlParser deviceParser;
        private IDeviceXmlWriter deviceWriter;
        private IMarketplaceCollectionXmlParser collectionParser;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataStorageXml"/> class.
        /// </summary>
        /// <param name="inDeviceParser"> Parser used to parse devices.</param>
        /// <param name="inDeviceWriter"> Writer used to write devices.</param>
        /// <param name="isoStorage"> Isolated storage wrapper storage that gives access to the actual Isolated storage.</param>
        public DataStorageXml(IIsolatedStorageFile isoStorage,
            IDeviceXmlParser inDeviceParser,
            IDeviceXmlWriter inDeviceWriter,
            IMarketplaceCollectionXmlParser inCollectionParser)
        {
            isoStorageFile = isoStorage;

            this.deviceParser = inDeviceParser;
            this.deviceWriter = inDeviceWriter;
            this.collectionParser = inCollectionParser;

            // The collections folder must exist before any collection file is created or listed.
            isoStorageFile.CreateFolder(CollectionPath);
        }

        /// <summary>
        /// Stores list of devices to a key value defined by path.
        /// </summary>
        /// <param name="devices"> Devices to store.</param>
        /// <param name="path"> Key value where to store as a file path.</param>
        public void StoreDevices(DeviceList devices, string path)
        {
            // CreateFile returns null on failure, and the device writer is then given a null
            // stream.
            using (var stream = CreateFile(path))
            {
                deviceWriter.WriteToStream(devices, stream);
            }
        }

        /// <summary>
        /// Loads devices from a key value and path.
        /// </summary>
        /// <param name="path"> Key value of stream where from load devices.</param>
        /// <returns> Parsed list of devices.</returns>
        public DeviceList LoadDevices(string path)
        {
            // OpenFile returns null when the file is missing; the parser then receives null.
            using (var stream = OpenFile(path))
            {
                return deviceParser.Parse(stream);
            }
        }

        /// <summary>
        /// Stores a key and its value to the isolated storage.
        /// </summary>
        /// <param name="key"> Key value of item to store.</param>
        /// <param name="value"> Value of item to store.</param>
        public void StoreKey(string key, string value)
        {
            // The indexer and Add are split so an existing key is overwritten instead of Add
            // throwing.
            if (isoSettings.Contains(key))
            {
                isoSettings[key] = value;
            }
            else
            {
                isoSettings.Add(key, value);
            }

            // A failed save is ignored, so the value stays in memory but may not persist.
            try
            {
                isoSettings.Save();
            }
            catch (IsolatedStorageException)
            {
            }
        }

        /// <summary>
        /// Loads value from isolated storage defined by key.
        /// </summary>
        /// <param name="key"> Key of value to be loaded.</param>
        /// <returns> Value of key always. </returns>
        public string LoadKey(string key)
        {
            // TryGetValue sets the out value to null on a miss, so a missing key returns null, not
            // an empty string.
            string keyValue = String.Empty;
            isoSettings.TryGetValue(key, out keyValue);
            return keyValue;
        }

        /// <summary>
        /// Loads content
        /// </summary>
        /// <returns> Master or a collection</returns>
        public IMarketplaceCollection LoadMasterCollection(string key)
        {
            try
            {
                // The master file lists child collections; each child is then loaded from its own
                // file named by its Id.
                string data = LoadData(CollectionPath + key);

                if (String.IsNullOrEmpty(data))
                {
                    return null;
                }

                // Parse the data
                var masterCollection = collectionParser.Parse(data);

                // Use a temporary list
                var tempCollections = masterCollection.Collections;

                // Clear the collection list so we can collect actual instances into it
                masterCollection.Collections = new System.Collections.Generic.List<IMarketplaceCollection>();

                // The parsed child list is iterated while the master's list is replaced with fully
                // parsed instances.
                foreach (var collection in tempCollections)
                {
                    // Load each one's individual data
                    data = LoadData(CollectionPath + collection.Id);

                    // One missing child file discards the whole hierarchy.
                    if (String.IsNullOrEmpty(data))
                    {
                        // If data is missing, we cannot form the hierarchy.
                        return null;
                    }

                    // Parse it
                    var parsedCol = collectionParser.Parse(data);

                    // Children that parse to null are dropped silently, unlike missing ones.
                    if (parsedCol != null)
                    {
                        masterCollection.Collections.Add(parsedCol);
                    }
                }

                return masterCollection;
            }
            catch
            {
                // Any failure, including a null master parse, gives null.
                return null;
            }
        }

        /// <summary>
        /// Returns an array of filenames for the collections contained in the storage.
        /// The filenames will correspond with the ID's of the collections.
        /// </summary>
        /// <returns> File names of collection files</returns>
        public string[] GetCollectionIds()
        {
            // File names double as collection Ids because StoreCollection names each file after
            // its Id.
            return isoStorageFile.GetFileNames(CollectionPath);
        }

        /// <summary>
        /// Stores a collection with an unique identifier. Collections of the same ID will be overwritten.
        /// </summary>
        /// <param name="data"> The serialized data to store</param>
        /// <param name="id"> The Id of the collection</param>
        public void StoreCollection(string data, string id)
        {
            StoreData(data, CollectionPath + id);
        }

        /// <summary>
        /// Deletes a collection from the storage
        /// </summary>
        /// <param name="id"> The Id of the collection to delete</param>
        public void DeleteCollection(string id)
        {
            if (isoStorageFile.FileExists(CollectionPath + id))
            {
                isoStorageFile.DeleteFile(CollectionPath + id);
            }
        }
        /// <summary>
        /// Overwrites any existing file; the writer is flushed before the stream is disposed so the
        /// data is written.
        /// </summary>
        private void StoreData(string data, string key)
        {
            using (Stream storageStream = CreateFile(key))
            {
                StreamWriter writer = new StreamWriter(storageStream);
                writer.Write(data);
                writer.Flush();
                return;
            }
        }

        private string LoadData(string key)
        {
            System.IO.Stream stream = OpenFile(key);

            if (stream == null)
            {
                return null;
            }

            // The reader and the stream are both disposed after reading.
            using (stream)
            using (var sr = new System.IO.StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }

        private Stream CreateFile(string path)
        {
            try
            {
                // Any creation failure returns null instead of throwing.
                return isoStorageFile.CreateFile(path);
            }
            catch
            {
            }

            return null;
        }

        private Stream OpenFile(string path)
        {
            // The existence check lets a missing file return null without relying on an exception.
            if (!isoStorageFile.FileExists(path))
            {
                return null;
            }

            try
            {
                return isoStorageFile.OpenFile(path, FileMode.Open);
            }
            catch
            {
            }

            return null;
        }
    }
}
