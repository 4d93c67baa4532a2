namespace Nokia.Media.AudioAgent.Core.Models
{
    using System;
    using Nokia.Utilities.Phone.Application;

    /// <summary>
    /// This is AudioAgentAppSettingsModel class.
    /// </summary>
    public class AudioAgentAppSettingsModel : IApplicationSettings
    {
        /// <summary>
        /// return whether the model contains a certain key
        /// </summary>
        /// <param name="key">key to search for</param>
        /// <returns>true/false</returns>
        public bool Contains(string key)
        {
            // Reports every key as present, so callers always go on to call Get.
            return true;
        }

        /// <summary>
        /// Get method returns the object associated with the specified key.
        /// </summary>
        /// <typeparam name="T">The object type of the object that you are trying to retrieve.</typeparam>
        /// <param name="key">The key of the object you are trying to retrieve.</param>
        /// <returns>Object retrieved.</returns>
        public T Get<T>(string key)
        {
            // Only this key has a value; every other key returns default(T), which is null, zero
            // or false.
            if (key == "locationPermitted")
            {
                // Boxing through object lets the bool be cast to T; this throws
                // InvalidCastException unless T is bool or object.
                return (T)(object)true;
            }

            return default(T);
        }

        /// <summary>
        /// Persists changes to the object model.
        /// </summary>
        public void Persist()
        {
        }

        /// <summary>
        /// Remove an object from the model.
        /// </summary>
        /// <param name="key">The key associated with the object.</param>
        public void Remove(string key)
        {
        }

        /// <summary>
        /// Upserts an object into the model with the specified key.
        /// </summary>
        /// <typeparam name="T">The Object type of the object you are inserting.</typeparam>
        /// <param name="key">The key of the object.</param>
        /// <param name="value">The value of the object.</param>
        public void Set<T>(string key, T value)
        {
        }
    }
}
