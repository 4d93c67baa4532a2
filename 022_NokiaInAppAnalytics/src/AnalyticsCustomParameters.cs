using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics
{
    /// <summary> 
    /// A dictionary for custom parameters that can be set for the analytics events.
    /// </summary>
    public partial class AnalyticsCustomParameters
    {
        // The allowed types for the custom parameters.
        private static readonly Type[] ALLOWED_TYPES = { typeof(int), typeof(String), typeof(Boolean), typeof(float) };
        
        // Lock object for the custom parameter dictionaries.
        private readonly object paramsLock = new object();

        public AnalyticsCustomParameters()
        {
            // Client and internal parameters are stored separately but share the total limit of 40
            // enforced in the setter.
            this.ClientCustomParameterData = new Dictionary<string, object>();
            this.InternalCustomParameterData = new Dictionary<string, object>();
        }

        /// <summary>
        /// Adds a custom parameter into the dictionary.
        /// </summary>
        /// <param name="key">The parameter key. Cannot be null or empty.</param>
        /// <param name="value">The actual value. Cannot be null.</param>
        /// <exception cref="ArgumentException">
        /// If the key is null or empty, has invalid characters or length, or the parameter limit is reached.
        /// </exception>
        /// <exception cref="NotSupportedException">If the value type is not supported.</exception>
        public void Add(string key, object value)
        {
            this[key, CustomParameterType.Client] = value;
        }

        /// <summary>
        /// Checks if the dictionary already contains the given key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>true if the dictionary contains the key, otherwise false.</returns>
        public bool Contains(string key)
        {
            bool contains = false;

            // Lock the dictionary.
            lock (this.paramsLock)
            {
                // The lock is reentrant, so Remove can call this while already holding paramsLock.
                contains = ClientCustomParameterData.ContainsKey(key);
            }

            return contains;
        }

        /// <summary>
        /// Removes the key and value if the dictionary contains the given key.
        /// </summary>
        /// <param name="key">Key to be removed.</param>
        public void Remove(string key)
        {
            // Lock the dictionary.
            lock (this.paramsLock)
            {
                if (this.Contains(key))
                {
                    this.ClientCustomParameterData.Remove(key);
                }
            }
        }

        /// <summary>
        /// Clears all entries from the dictionary.
        /// </summary>
        public void Clear()
        {
            // Lock the dictionary.
            lock (this.paramsLock)
            {
                this.ClientCustomParameterData.Clear();
            }
        }

        /// <summary>
        /// Gets the number of entries in the dictionary.
        /// </summary>
        public int Count
        {
            // This read takes no lock and can race with writers on other threads.
            get
            {
                // Return the count, locking should not be needed
                // since the client side should be single threaded
                int count = this.ClientCustomParameterData.Count;

                return count;
            }
        }

        /// <summary>
        /// Gets the list of keys contained in the dictionary.
        /// </summary>
        public IList<string> Keys
        {
            // The keys are copied into an array, so later changes to the dictionary do not alter
            // the returned list.
            get { return this.ClientCustomParameterData.Keys.ToArray(); }
        }

        /// <summary> 
        /// An easier to use custom indexer operator to set or get an item within the custom
        /// parameters dictionary.
        /// </summary>
        public object this[string keyName]
        {
            get { return this[keyName, CustomParameterType.Client]; }
            set { this[keyName, CustomParameterType.Client] = value; }
        }

        /// <summary>
        /// A Internal-helper custom indexer method that allows getting or setting specific
        /// custom parameters in the dictionary with some type of type.
        /// </summary>
        internal object this[string keyName, CustomParameterType type]
        {
            // A missing key returns null rather than throwing.
            get
            {
                // Check the key name is valid.
                if (string.IsNullOrEmpty(keyName))
                {
                    // An empty key also raises ArgumentNullException, not ArgumentException.
                    throw new ArgumentNullException("keyName");
                }

                // Check the type is valid.
                if (!Enum.IsDefined(typeof(CustomParameterType), type))
                {
                    throw new ArgumentException("Custom parameter type value not allowed.", "parameterType");
                }

                object parameterValue;
                lock (this.paramsLock)
                {
                    parameterValue = null;

                    switch (type)
                    {
                        case CustomParameterType.Internal:
                            InternalCustomParameterData.TryGetValue(keyName, out parameterValue);
                            break;
                        case CustomParameterType.Client:
                            ClientCustomParameterData.TryGetValue(keyName, out parameterValue);
                            break;
                    }
                }

                return parameterValue;
            }
            set
            {
                // Check the key name is valid.
                if (string.IsNullOrEmpty(keyName))
                {
                    throw new ArgumentNullException("keyName");
                }

                // Check the type is valid.
                if (!Enum.IsDefined(typeof(CustomParameterType), type))
                {
                    throw new ArgumentException("Custom parameter type value not allowed.", "parameterType");
                }

                // The validation, limit check, removal and insert all happen under one lock, so
                // two writers cannot both pass the limit check and exceed it.
                lock (this.paramsLock)
                {
                    // Check the key name.
                    ApiStringValidation.Validate(ref keyName, true, ApiLimitationConstants.MAXIMUM_CUSTOM_PARAMETER_KEY_LENGTH, false, null);

                    // Limits: at most 30 client keys, at most 10 internal keys, at most 40 keys in
                    // total. Replacing an existing key never counts against them.
                    bool paramLimitReached = false;

                    int clientParamsCount = ClientCustomParameterData.Count;
                    int internalParamsCount = InternalCustomParameterData.Count;
                    int totalParamsCount = clientParamsCount + internalParamsCount;

                    bool keyExists = false;

                    switch (type)
                    {
                        case CustomParameterType.Internal:
                            keyExists = this.ContainsInternal(keyName);
                            if (keyExists == false)
                            {
                                // If the collection is full, reject it...
                                if (totalParamsCount == ApiLimitationConstants.MAXIMUM_CUSTOM_PARAMETER_DISCRETE_KEYS
                                    || internalParamsCount == ApiLimitationConstants.MAXIMUM_CUSTOM_PARAMETER_API_INTERNAL_KEYS)
                                {
                                    paramLimitReached = true;
                                }
                            }

                            break;
                        case CustomParameterType.Client:
                            // Contains checks only the client dictionary, so a client key may
                            // duplicate an internal key; the internal one wins when the
                            // dictionaries are combined.
                            keyExists = this.Contains(keyName);
                            if (keyExists == false)
                            {
                                // If the collection is full, reject it...
                                if (totalParamsCount == ApiLimitationConstants.MAXIMUM_CUSTOM_PARAMETER_DISCRETE_KEYS
                                    || clientParamsCount == ApiLimitationConstants.MAXIMUM_CUSTOM_PARAMETER_CLIENT_KEYS)
                                {
                                    paramLimitReached = true;
                                }
                            }
                            
                            break;
                    }

                    if (paramLimitReached)
                    {
                        // The limit exception is thrown before the value is validated, so a full
                        // collection rejects even an invalid value with this error.
                        throw new ArgumentOutOfRangeException("keyName", "Custom parameter limit reached");
                    }
                    
                    // Check the object value.
                    this.ValidateData(ref value);

                    // In either case, remove the old value (if it exists) and add the new one.
                    this.Remove(keyName, type);

                    switch (type)
                    {
                        case CustomParameterType.Internal:
                            InternalCustomParameterData[keyName] = value;
                            break;
                        case CustomParameterType.Client:
                            ClientCustomParameterData[keyName] = value;
                            break;
                    }
                }
            }
        }

        #region Internal stuff

        /// <summary>
        /// Returns the combined (client and internal) number of entries in the dictionary.
        /// </summary>
        internal int CountCombined
        {
            // Internal and client keys may overlap, so this count can exceed the number of entries
            // in CombinedCustomParameterData.
            get
            {
                // Return the count, locking should not be needed since the 
                // client side should be single threaded
                int count = InternalCustomParameterData.Count + ClientCustomParameterData.Count;

                return count;
            }
        }

        /// <summary>
        /// Returns the number of internal entries in the dictionary.
        /// </summary>
        internal int CountInternal
        {
            get
            {
                // Return the count, locking should not be needed since the 
                // client side should be single threaded
                int count = this.InternalCustomParameterData.Count;

                return count;
            }
        }

        /// <summary>
        /// Gets the list of internal keys contained in the dictionary.
        /// </summary>
        internal IList<string> KeysInternal
        {
            // The keys are copied into an array, like Keys, so the result does not track later
            // changes.
            get { return InternalCustomParameterData.Keys.ToArray(); }
        }

        /// <summary>
        /// Gets the combined (client and internal) dictionary of custom parameters.
        /// </summary>
        internal Dictionary<string, object> CombinedCustomParameterData
        {
            get
            {
                // Internal entries are copied first so they take precedence; a client entry with
                // the same key is dropped with a warning.
                var combinedDictionary = new Dictionary<string, object>(this.InternalCustomParameterData);
                
                foreach (var kvp in this.ClientCustomParameterData)
                {
                    if (!combinedDictionary.ContainsKey(kvp.Key))
                    {
                        combinedDictionary.Add(kvp.Key, kvp.Value);
                    }
                    else
                    {
                        var errorMessage = string.Format("Invalid custom parameter key '{0}', this key is already used internally", kvp.Key);
                        LoggingManager.Warn(errorMessage);
                    }
                }

                // This is a new dictionary, so changes to it do not affect the stored parameters.
                return combinedDictionary;
            }
        }

        /// <summary>
        /// The underlying data for the dictionary, set to internal so that
        /// dictionary can be json deserialized from bytes and that these params at unit testing 
        /// can be accessed directly.
        /// </summary>
        internal Dictionary<string, object> ClientCustomParameterData { get; set; }

        /// <summary>
        /// The underlying internal data for the dictionary, set to internal so that
        /// dictionary can be json deserialized from bytes and that these params at unit testing 
        /// can be accessed directly.
        /// </summary>
        internal Dictionary<string, object> InternalCustomParameterData { get; set; }
        
        /// <summary>
        /// Adds a custom parameter (of internal type) into the dictionary.
        /// </summary>
        /// <param name="key">The parameter key. Cannot be null or empty.</param>
        /// <param name="value">The actual value. Cannot be null.</param>
        /// <exception cref="ArgumentException">
        /// If the key is null or empty, has invalid characters or length, or the parameter limit is reached.
        /// </exception>
        /// <exception cref="NotSupportedException">If the value type is not supported.</exception>
        internal void AddInternal(string key, object value)
        {
            this[key, CustomParameterType.Internal] = value;
        }

        /// <summary>
        /// Checks if the dictionary already contains the given key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>true if the dictionary contains the key (of internal type), otherwise false.</returns>
        internal bool ContainsInternal(string key)
        {
            bool contains = false;

            // Lock the dictionary.
            lock (this.paramsLock)
            {
                // The lock is reentrant, so RemoveInternal can call this while already holding
                // paramsLock.
                contains = InternalCustomParameterData.ContainsKey(key);
            }

            return contains;
        }

        /// <summary>
        /// Checks if the dictionary already contains the given key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <param name="type">The type of the key (client or internal).</param>
        /// <returns>true if the dictionary contains the key, otherwise false.</returns>
        internal bool Contains(string key, CustomParameterType type)
        {
            // Check the type is valid.
            if (!Enum.IsDefined(typeof(CustomParameterType), type))
            {
                throw new ArgumentException("Custom parameter type value not allowed.", "parameterType");
            }

            bool contains = false;

            // Lock the dictionary.
            lock (this.paramsLock)
            {
                switch (type)
                {
                    case CustomParameterType.Internal:
                        contains = InternalCustomParameterData.ContainsKey(key);
                        break;
                    case CustomParameterType.Client:
                        contains = ClientCustomParameterData.ContainsKey(key);
                        break;
                }
            }

            return contains;
        }

        /// <summary>
        /// Removes the key and value if the dictionary contains the given key.
        /// </summary>
        /// <param name="key">Key to be removed.</param>
        internal void RemoveInternal(string key)
        {
            // Lock the dictionary.
            lock (this.paramsLock)
            {
                if (this.ContainsInternal(key))
                {
                    this.InternalCustomParameterData.Remove(key);
                }
            }
        }

        /// <summary>
        /// Removes the key and value if the dictionary contains the given key.
        /// </summary>
        /// <param name="key">Key to be removed.</param>
        /// <param name="type">The type of the key.</param>
        internal void Remove(string key, CustomParameterType type)
        {
            // Check the type is valid.
            if (!Enum.IsDefined(typeof(CustomParameterType), type))
            {
                throw new ArgumentException("Custom parameter type value not allowed.", "parameterType");
            }

            // Lock the dictionary.
            lock (this.paramsLock)
            {
                // Contains takes the same lock again, which is allowed because Monitor locks are
                // reentrant.
                if (this.Contains(key, type))
                {
                    switch (type)
                    {
                        case CustomParameterType.Internal:
                            InternalCustomParameterData.Remove(key);
                            break;
                        case CustomParameterType.Client:
                            this.ClientCustomParameterData.Remove(key);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all entries from the dictionary.
        /// </summary>
        internal void ClearInternal()
        {
            // Lock the dictionary.
            lock (this.paramsLock)
            {
                this.InternalCustomParameterData.Clear();
            }
        }

        /// <summary>
        /// Appends "custom parameters" data (as used in AnalyticsEvent etc.) from an
        /// IDictionary<String, Object> object into this dictionary.
        /// </summary>
        /// <param name="dictionary">The source dictionary.</param>
        /// <param name="type">The type of the dictionary.</param>
        internal void AppendData(IDictionary dictionary, CustomParameterType type)
        {
            // Check the type is valid.
            if (!Enum.IsDefined(typeof(CustomParameterType), type))
            {
                throw new ArgumentException("Custom parameter type value not allowed.", "parameterType");
            }

            if (dictionary != null)
            {
                // Only closed generic dictionaries with two type arguments are accepted; a
                // non-generic Hashtable has none and is only logged.
                var types = dictionary.GetType().GetGenericArguments();

                if (types.Length == 2)
                {
                    // Keys are accepted when string is assignable to the key type, which covers
                    // both string and object keys; an object key that is not a string becomes null
                    // through "as" and then fails the key check.
                    if (types[0].IsAssignableFrom(typeof(string)))
                    {
                        foreach (var key in dictionary.Keys)
                        {
                            // Each entry goes through the validating setter, so one bad entry or
                            // reaching the limit throws partway through and leaves the earlier
                            // entries already added.
                            this[key as string, type] = dictionary[key];
                        }
                    }
                    else
                    {
                        LoggingManager.Warn("Invalid dictionary - key is not a string");
                    }
                }
                else
                {
                    LoggingManager.Warn("Invalid dictionary");
                }
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Verifies the input object is the right type as defined in the allowed types.
        /// </summary>
        /// <param name="data">The data the verify.</param>
        private void ValidateData(ref object data)
        {
            bool allowed = false;

            // At the moment the data configuration has a couple of criteria that it must fullfill, such as:
            // - data is not null.
            // - data (the types) is allowed.
            // - other types
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            else if (data is string)
            {
                string val = data as string;

                // The value is validated as a string of up to 1000 characters and may be rewritten
                // by the validator, so the rewritten string is what gets stored.
                ApiStringValidation.Validate(ref val, true, ApiLimitationConstants.MAXIMUM_VALUE_LENGTH, false, null);

                data = val;

                allowed = true;
            }
            else if (data is float)
            {
                // The float only supports upto 5 decimal points
                float fData = (float)data;
                // The float is truncated to 5 decimal places toward zero, for example 3.1415926
                // becomes 3 + 0.14159. Float precision can still leave extra digits in the result.
                int RoundedFloat = (int)fData;
                float dataFloat = fData - (int)fData;
                dataFloat = (float)((int)(dataFloat * 100000d) / 100000d);
                // The result is boxed as a float again, since int plus float is a float.
                data = RoundedFloat + dataFloat;

                allowed = true;
            }
            else
            {
                Type dataType = data.GetType();
                foreach (Type entry in ALLOWED_TYPES)
                {
                    // The test is the data type being assignable from an allowed type, so for
                    // these types only an exact match passes; for example a long or a double is
                    // rejected.
                    if (dataType.IsAssignableFrom(entry))
                    {
                        allowed = true;
                        break;
                    }
                }
            }

            if (!allowed)
            {
                throw new NotSupportedException(string.Format("The object '{0}' type is not supported: {1}", data, data.GetType()));
            }
        }
        #endregion
    }
}
