namespace Nokia.Utilities.Phone.Application
{
    using System;
    using System.IO.IsolatedStorage;
    using Nokia.Utilities.Serialisation;
    
    /// <summary>
    /// This model acts as a wrapper around the persisted isolated storage across the app.
    /// </summary>
    [CoverageExcludeAttribute]
    public sealed class ApplicationSettingsModel : IApplicationSettings
    {
        /// <summary>
        /// All instances share this one static settings store, so a value set through one model is
        /// visible through every other until it is saved or removed.
        /// </summary>
        private static readonly IsolatedStorageSettings AppSettings = IsolatedStorageSettings.ApplicationSettings;
        
        /// <summary>
        /// Returns whether or not the settings contain a value for the given key.
        /// </summary>
        /// <param name="key">Key to search for.</param>
        /// <returns>
        /// True if an item exists in the settings with the key specified, false otherwise.
        /// </returns>
        public bool Contains(string key)
        {
            return AppSettings.Contains(key);
        }

        /// <summary>
        /// Returns the value of an item in the settings with the given key.
        /// If no value exsts with the given key, the default value of the
        /// type paramter is returned.
        /// </summary>
        /// <typeparam name="T">Type of value to retrieve.</typeparam>
        /// <param name="key">Key to search for.</param>
        /// <returns>Value for the key in settings, or the default if no such item exists.</returns>
        public T Get<T>(string key)
        {
            // A missing key and a stored value of the wrong type both yield default(T), so a
            // caller cannot tell them apart; Get<bool> returns false in either case.
            if (!AppSettings.Contains(key))
            {
                return default(T);
            }

            object value = AppSettings[key];

            // Special-case here for generics and type comparison; not all
            // values are guaranteed to be of type T. To avoid any calling
            // code errors, simply return the default of the type T in that
            // case.
            if (!(value is T))
            {
                return default(T);
            }
            
            return (T)value;
        }

        /// <summary>
        /// Attempts to save the settings to disk.
        /// </summary>
        public void Persist()
        {
            // Wrapped in try/catch as an exception can occur in the interaction
            // with isolated storage that is out of our control.
            try
            {
                // Saving happens inside the serialiser context opened for writing under the same
                // "AppSettings" name.
                using (SerialiserContext.OpenForWrite("AppSettings"))
                {
                    AppSettings.Save();
                }
            }
            catch (IsolatedStorageException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Removes an item from the settings with the given key.
        /// </summary>
        /// <param name="key">Key to remove.</param>
        public void Remove(string key)
        {
            // The Contains check means removing a missing key does nothing.
            if (AppSettings.Contains(key))
            {
                AppSettings.Remove(key);
            }
        }

        /// <summary>
        /// Sets the value of an item in the settings with the given key.
        /// If the item already exists with that key, it will be overwritten.
        /// If it does not exist with that key, it will be added.
        /// </summary>
        /// <typeparam name="T">Type of value to set.</typeparam>
        /// <param name="key">Key of item to set.</param>
        /// <param name="value">Value of item to set.</param>
        public void Set<T>(string key, T value)
        {
            // The indexer adds or overwrites, but nothing is written to disk until Persist is
            // called.
            AppSettings[key] = value;
        }
    }
}
