using System;
using System.Threading.Tasks;

using Windows.Storage;
using Windows.Storage.Streams;
using System.IO;

using System.Xml.Serialization;

namespace Nokia.Analytics.Identifiers
{
    /// <summary>
    /// Request different analytics identifiers from this class.
    /// </summary>
	public static class NMAIdentifiers
	{
		const string ID_DIRECTORY = @"analytics\identifiers";	// this is the direcotry where all identifier information is stored.
		const string ID_FILE = "analytics.identity.xml";		// this is the file that identifier information is stored in.
		/// <summary>
		/// Cached for the process lifetime once loaded; concurrent first calls can each load and
		/// generate, since nothing serializes access.
		/// </summary>
		static IdentityStoredData TheIdentifierStorage = null;
		
		/// <summary>
		/// Device identifier, recommended for non critical usage based on Microsofts advice. 
		/// Generates a SHA1 hashed value as the unique device ID so no device specific information is returned.
		/// </summary>
		/// <returns>Unique identifier for this device as a (SHA1) hashed value</returns>
		public static async Task<string> GeneratedHostId()
		{
            // load settings (only happens once as we store the settings info in memory)
            if (TheIdentifierStorage == null)
            {
                // LoadSettings always assigns this field before returning without an exception, so
                // the dereference below is valid.
                await LoadSettings();
            }

            // A file holding an empty Device element also triggers regeneration and an overwrite.
            if (String.IsNullOrEmpty(TheIdentifierStorage.DeviceId))
            {
                // the device id is empty so we need to generate one.
                TheIdentifierStorage.DeviceId = IdentityGenerator.GenerateNewIdentity();
                // The save result is ignored; if it fails, the identifier still lives in memory
                // for this run but a new one is made next launch.
                await SaveSettings();
            }

            return TheIdentifierStorage.DeviceId;
		}

		/// <summary>
		/// Loads this assemblies settings from the application settings.
		/// </summary>
		/// <returns>True if the settings have been found and are valid</returns>
		private static async Task<bool> LoadSettings()
		{
            // Get local folder.
            StorageFolder identifierFolder = await GetIdentifierDirectory();
            StorageFile identifierFile = null;

            // default behavior is to return false as by default we haven't loaded any settings.
            bool settingsLoaded = false;

            // if the folder exists try and open the settings file.
            try
            {
                    // Any failure while probing is swallowed and treated as a missing file, which
                    // leads to a fresh identifier.
                    identifierFile = await identifierFolder.TryGetItemAsync(ID_FILE) as StorageFile;
            }
            catch (Exception)
            {
            }

            // Set before reading so that the field is never null even when no file exists.
            TheIdentifierStorage = new IdentityStoredData();

            // if the file exists then try to deserialize it.
            if (identifierFile != null)
            {
                // Deserialize the file
                byte[] result = null;

                using (IRandomAccessStream stream = await identifierFile.OpenAsync(FileAccessMode.Read))
                {
                    // The whole file is read in one request; the cast limits this to files under 4
                    // GB, far beyond this small XML.
                    Windows.Storage.Streams.Buffer buffer = new Windows.Storage.Streams.Buffer((uint)stream.Size);

                    IBuffer readBuffer = await stream.ReadAsync(buffer, (uint)stream.Size, InputStreamOptions.None);

                    using (DataReader reader = DataReader.FromBuffer(readBuffer))
                    {
                        result = new byte[readBuffer.Length];
                        reader.ReadBytes(result);
                    }
                }

                // convert the data to a string.
			    String loadedInfo = System.Text.Encoding.Unicode.GetString(result, 0, result.Length);

                // ready to serialize.
				using (StringReader toDeserializeStream = new StringReader(loadedInfo))
                {
                    // create a serializer of the type provided and deserialize the information.
                    XmlSerializer storeManager = new XmlSerializer(typeof(IdentityStoredData));
                    // A root element that does not match yields an exception rather than null, but
                    // an "as" cast could still leave the field null.
                    TheIdentifierStorage = storeManager.Deserialize(toDeserializeStream) as IdentityStoredData;
                }

                // if we didn't fail then we have succesfully loaded this information from file
                settingsLoaded = true;
            }

			return settingsLoaded;
		}

		/// <summary>
		/// Saves this assemblies settings.
		/// </summary>
		/// <returns>True if the settings have been saved</returns>
		private static async Task<bool> SaveSettings()
		{
			// we'll use this at the end to see if we believe the file saved.
			bool settingsSaved = false;

            // ready to serialize.
            XmlSerializer myManager = new XmlSerializer(typeof(IdentityStoredData));

			using (StringWriter toSerialize = new StringWriter())
            {
				// prepare to write
                myManager.Serialize(toSerialize, TheIdentifierStorage);
				String serializedContent = toSerialize.ToString();

				// convert to a stream and save to the file.
				byte[] toWrite = System.Text.Encoding.Unicode.GetBytes(serializedContent);

				// Get local folder.
				StorageFolder identifierFolder = await GetIdentifierDirectory();

                // Create a new file
                StorageFile identifierFile = null;

                try
                {
                    // ReplaceExisting overwrites any previous identifier file; a failure here
                    // leaves the file null and the save is skipped.
                    identifierFile = await identifierFolder.CreateFileAsync(ID_FILE, CreationCollisionOption.ReplaceExisting);
                }
                catch (Exception)
                {

                }

                if (identifierFile != null && toWrite != null)
                {
                    // Prepare transaction for write.
                    using (StorageStreamTransaction transaction = await identifierFile.OpenTransactedWriteAsync())
                    {
                        using (DataWriter dataWriter = new DataWriter(transaction.Stream))
                        {
							// Write buffer to stream.
							dataWriter.WriteBytes(toWrite);
							// Detaching hands the buffered bytes over so they can be written
							// through the transaction stream directly.
							var buffer = dataWriter.DetachBuffer();
							await transaction.Stream.WriteAsync(buffer);

							// Commit transaction.
							await transaction.CommitAsync();
                        }
                    }

					// if we have got this far we are going to believe it ... 
					// here we can protect for the failed transaction exception.
					settingsSaved = true;
                }
			}

			// return if we believe we managed to save this information.
			return settingsSaved;
		}

		/// <summary>
		/// Returns the identifier directory as a storage folder.
		/// </summary>
		/// <returns>Reference to the storage folder</returns>
		private static async Task<StorageFolder> GetIdentifierDirectory()
        {
            StorageFolder foundFolder = null;

            // if the folder exists then we can load the information.
            try
            {
                // ID_DIRECTORY contains a backslash, so this looks up a nested path under
                // LocalFolder.
                foundFolder = await ApplicationData.Current.LocalFolder.TryGetItemAsync(ID_DIRECTORY) as StorageFolder;
            }
            catch (Exception)
            {

            }

            if (foundFolder == null)
            {
                // the storage folder doesn't exist so create it.
                foundFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(ID_DIRECTORY);
            }

            // return the folder that was found / created.
            return foundFolder;
        }
	}
}
