namespace Nokia.Utilities.Phone.Application
{
    /// <summary>
    /// ApplicationSettingsModel Interface.
    /// </summary>
    public interface IApplicationSettings
    {
        #region Methods (5)

        // Public Methods (5) 

        /// <summary>
        /// Returns whether or not the settings contain a value for the given key.
        /// </summary>
        /// <param name="key">Key to search for.</param>
        /// <returns>True if an item exists in the settings with the key specified, false otherwise.</returns>
        bool Contains(string key);

        /// <summary>
        /// Returns the value of an item in the settings with the given key.
        /// If no value exsts with the given key, the default value of the
        /// type paramter is returned.
        /// </summary>
        /// <typeparam name="T">Type of value to retrieve.</typeparam>
        /// <param name="key">Key to search for.</param>
        /// <returns>Value for the key in settings, or the default if no such item exists.</returns>
        T Get<T>(string key);

        /// <summary>
        /// Attempts to save the settings to disk.
        /// </summary>
        void Persist();

        /// <summary>
        /// Removes an item from the settings with the given key.
        /// </summary>
        /// <param name="key">Key to remove.</param>
        void Remove(string key);

        /// <summary>
        /// Sets the value of an item in the settings with the given key.
        /// If the item already exists with that key, it will be overwritten.
        /// If it does not exist with that key, it will be added.
        /// </summary>
        /// <typeparam name="T">Type of value to set.</typeparam>
        /// <param name="key">Key of item to set.</param>
        /// <param name="value">Value of item to set.</param>
        void Set<T>(string key, T value);
        #endregion Methods
    }
}
