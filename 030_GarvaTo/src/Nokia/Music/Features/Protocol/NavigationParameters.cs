/*
 * Holds string key/value parameters and a load mode for navigating to a page from a protocol link.
 * Static factories fill the Mode, Id and Name keys; TryGet returns null for an absent key instead
 * of throwing. Reading the mode is destructive: TryGetMode removes it, so a later read on the same
 * object gets null. The same object also serves the navigation layer's interface, converting its
 * load mode by numeric value.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// Manages how parameters are passed and retrieved when navigating via protocol uris.
    /// </summary>
    public sealed class NavigationParameters : INavigationParameters, Navigation.INavigationParameters
    {
        public const string ModeKey = "Mode";

        public const string IdKey = "Id";

        public const string NameKey = "Name";

        private readonly IDictionary<string, string> _parameters;

        public NavigationParameters()
        {
            this._parameters = new Dictionary<string, string>();
        }
        
        /// <summary>
        /// Stays at the enum's default value until GoingBack or Refresh sets it.
        /// </summary>
        public PageLoadMode PageLoadMode { get; private set; }

        public void GoingBack()
        {
            this.PageLoadMode = PageLoadMode.Back;
        }

        public void Refresh()
        {
            this.PageLoadMode = PageLoadMode.Refresh;
        }

        public string TryGet(string key)
        {
            if (!this._parameters.ContainsKey(key))
            {
                return null;
            }
            return this._parameters[key];
        }

        /// <summary>
        /// After ForMode("x") the first call returns "x" and a second returns null, because
        /// ClearMode removes the key.
        /// </summary>
        public string TryGetMode()
        {
            var mode = this.TryGet(ModeKey);
            this.ClearMode();
            return mode;
        }

        public string TryGetId()
        {
            return this.TryGet(IdKey);
        }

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

        #region Factory

        public void Add(string key, string value)
        {
            // Indexer assignment, so adding an existing key overwrites its value instead of
            // throwing. A null value is stored and later read back as null; a null key throws
            // ArgumentNullException.
            this._parameters[key] = value;
        }
        
        /// <summary>
        /// Creates an empty <see cref="INavigationParameters"/>
        /// </summary>
        /// <returns>A new instance of <see cref="INavigationParameters"/></returns>
        public static INavigationParameters Empty()
        {
            return new NavigationParameters();
        }
        
        public static INavigationParameters ForId(string id)
        {
            var parameters = new NavigationParameters();
            parameters.Add(NavigationParameters.IdKey, id);
            return parameters;
        }

        public static INavigationParameters ForMode(string mode)
        {
            var parameters = new NavigationParameters();
            parameters.Add(NavigationParameters.ModeKey, mode);
            return parameters;
        }

        public static INavigationParameters ForIdAndName(string id, string name)
        {
            var parameters = new NavigationParameters();
            parameters.Add(NavigationParameters.IdKey, id);
            parameters.Add(NavigationParameters.NameKey, name);
            return parameters;
        }

        public static INavigationParameters ForModeIdAndName(string mode, string id, string name)
        {
            var parameters = new NavigationParameters();
            parameters.Add(NavigationParameters.ModeKey, mode);
            parameters.Add(NavigationParameters.IdKey, id);
            parameters.Add(NavigationParameters.NameKey, name);
            return parameters;
        }

        #endregion

        /// <summary>
        /// The same load mode as the navigation layer names it, so the parameters of an app link
        /// can be handed to page navigation as they are.
        /// </summary>
        global::Nokia.Entertainment.Music.Client.Models.Application.PageLoadMode Navigation.INavigationParameters.PageLoadMode
        {
            // The cast through int relies on both enums giving each load mode the same number.
            get { return (global::Nokia.Entertainment.Music.Client.Models.Application.PageLoadMode)(int)this.PageLoadMode; }
        }
    }
}
