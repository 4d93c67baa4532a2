namespace Nokia.Music.Features.Navigation
{
    using System.Collections.Generic;
    using Nokia.Entertainment.Music.Client.Models.Application;

    /// <summary>
    /// Encapsulates navigation parameters.
    /// </summary>
    public sealed class NavigationParameters : INavigationParameters
    {
        /// <summary>
        /// Defines the key for the navigation mode.
        /// </summary>
        public const string ModeKey = "Mode";

        /// <summary>
        /// Defines the key for the Id parameter.
        /// </summary>
        public const string IdKey = "Id";

        /// <summary>
        /// Defines the key for the Name parameter.
        /// </summary>
        public const string NameKey = "Name";

        private readonly IDictionary<string, string> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationParameters"/> class.
        /// </summary>
        public NavigationParameters()
        {
            this._parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the page loading mode.
        /// </summary>
        public PageLoadMode PageLoadMode { get; private set; }

        /// <summary>
        /// Initialises the page loading mode for a back navigation.
        /// </summary>
        public void GoingBack()
        {
            this.PageLoadMode = PageLoadMode.Back;
        }

        /// <summary>
        /// Initialises the page loading mode for a reload navigation.
        /// </summary>
        public void Refresh()
        {
            this.PageLoadMode = PageLoadMode.Refresh;
        }

        /// <summary>
        /// Gets the string associated with the specified key from the set of parameters.
        /// </summary>
        /// <param name="key">The key to retrieve.</param>
        /// <returns>The string associated with the specified key or null if the key does not exist.</returns>
        public string TryGet(string key)
        {
            // A missing key gives null instead of the dictionary's KeyNotFoundException.
            if (!this._parameters.ContainsKey(key))
            {
                return null;
            }
            
            return this._parameters[key];
        }

        /// <summary>
        /// Gets the string associated with the navigation mode.
        /// </summary>
        /// <returns>The string associated with the navigation mode or null if the navigation mode has not been set.</returns>
        public string TryGetMode()
        {
            // Reading the mode also removes it, so a second call returns null and the mode acts
            // only once, for example not again when coming back to the page.
            string value = this.TryGet(ModeKey);

            this.ClearMode();
            
            return value;
        }

        /// <summary>
        /// Gets the string associated with the literal parameter Id.
        /// </summary>
        /// <returns>The string associated with the literal parameter Id or null if it does not exist.</returns>
        public string TryGetId()
        {
            return this.TryGet(IdKey);
        }

        /// <summary>
        /// Gets the string associated with the literal parameter Name.
        /// </summary>
        /// <returns>The string associated with the literal parameter Name or null if it does not exist.</returns>
        public string TryGetName()
        {
            return this.TryGet(NameKey);
        }

        private void ClearMode()
        {
            if (this._parameters.ContainsKey(ModeKey))
            {
                this._parameters.Remove(ModeKey);
            }
        }

        /// <summary>
        /// Adds a new navigation parameter with the specified key and value to the set of parameters.
        /// </summary>
        /// <param name="key">The parameter key.</param>
        /// <param name="value">The parameter value.</param>
        public void Add(string key, string value)
        {
            // Indexer assignment overwrites an existing key instead of throwing on a duplicate,
            // and null values are kept as given.
            this._parameters[key] = value;
        }

        /// <summary>
        /// Factory method for creating empty navigation parameters.
        /// </summary>
        /// <returns>
        /// An empty <see cref="NavigationParameters"/> instance.
        /// </returns>
        public static INavigationParameters Empty()
        {
            // Each call returns a fresh instance, because the parameters can be changed and the
            // mode is consumed on read.
            return new NavigationParameters();
        }

        /// <summary>
        /// Factory method for creating navigation parameters containing only an Id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// The new <see cref="NavigationParameters"/> instance.
        /// </returns>
        public static INavigationParameters ForId(string id)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(IdKey, id);
            
            return parameters;
        }

        /// <summary>
        /// Factory method for creating navigation parameters containing only a Mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>
        /// A new <see cref="NavigationParameters"/> instance.
        /// </returns>
        public static INavigationParameters ForMode(string mode)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(ModeKey, mode);

            return parameters;
        }

        /// <summary>
        /// Factory method for creating navigation parameters containing an Id and a Name.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// A new instance of the <see cref="NavigationParameters"/> class.
        /// </returns>
        public static INavigationParameters ForIdAndName(string id, string name)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(IdKey, id);
            parameters.Add(NameKey, name);
            
            return parameters;
        }

        /// <summary>
        /// Factory method for creating navigation parameters containing a Mode, an Id and a Name.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// A new instance of the <see cref="NavigationParameters"/> class.
        /// </returns>
        public static INavigationParameters ForModeIdAndName(string mode, string id, string name)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(ModeKey, mode);
            parameters.Add(IdKey, id);
            parameters.Add(NameKey, name);

            return parameters;
        }
    }
}
