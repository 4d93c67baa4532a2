using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;

namespace Nokia.Analytics.Internal.Platform
{
    /// <summary>
    /// Instance wrapper over the application-wide IsolatedStorageSettings store. Every instance
    /// shares the same backing data.
    /// </summary>
    internal class PlatformSettings
    {
        /// <summary>
        /// Initializes a new instance of the PlatformSettings class.
        /// </summary>
        public PlatformSettings() 
        {
            
        }

        readonly IsolatedStorageSettings applicationSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Retrieves the platform setting with platform setting key
        /// </summary>
        /// <param name="keyValue">Platform setting key</param>
        /// <returns>value if a key exists, otherwise NULL </returns>
        public object this[string keyValue]
        {
            // Indexing IsolatedStorageSettings throws KeyNotFoundException for a missing key, so
            // call Contains first rather than expecting null.
            get
            {
                return applicationSettings[keyValue];
            }
        }

        /// <summary>
        /// Removes the platform setting for the given key.
        /// </summary>
        /// <param name="keyValue">Platform setting key</param>
        public void Remove(string keyValue)
        {
            // Changes stay in memory until Save is called.
            applicationSettings.Remove(keyValue);
        }

        /// <summary>
        /// Add the given stting value based on the key
        /// </summary>
        /// <param name="keyValue">Platform setting key</param>
        /// <param name="value">Platform setting value</param>
        public void Add(string keyValue, object value)
        {
            // Add throws ArgumentException if the key already exists. Remove the key first to
            // replace its value.
            applicationSettings.Add(keyValue, value);
        }

        /// <summary>
        /// Save the settings
        /// </summary>
        public void Save()
        {
            applicationSettings.Save();
        }

        /// <summary>
        /// Exposes the live store, so edits made through this dictionary affect the same settings.
        /// </summary>
        public IDictionary<string, Object> Settings
        {
            get
            {
                return applicationSettings;
            }
        }

        /// <summary>
        /// Chech if platform settings store contains the given value
        /// </summary>
        /// <param name="keyValue">Platform setting key</param>
        /// <returns>True, if the key exist. Otherwise false</returns>
        public bool Contains(string keyValue)
        {
            return applicationSettings.Contains(keyValue);
        }
    }
}
