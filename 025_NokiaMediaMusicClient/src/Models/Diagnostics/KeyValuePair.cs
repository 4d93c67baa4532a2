/*
 * Holds one translated label and its display text as a single row of a diagnostics item's Values
 * list. Both parts are set once through the constructor, because their setters are private.
 */
namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    /// <summary>
    /// Struct used to report key value pairs in the diagnostics page.
    /// </summary>
    public struct KeyValuePair
    {
        /// <summary>
        /// Initializes a new instance of the KeyValuePair struct.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyValuePair(string key, string value)
            : this()
        {
            // Chaining to this() initializes the auto-property backing fields, which a struct
            // constructor must do before it assigns through the properties.
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; private set; }
    }
}
