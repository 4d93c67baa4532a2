using System.Collections.Generic;

namespace GarvaTo.Features.Protocol
{
    /// <summary>
    /// Parameters a protocol (deep-link) page mapping passes to the page it opens: named values
    /// (mode, id, name, ...) and how the page is being loaded.
    /// </summary>
    public sealed class NavigationParameters : INavigationParameters
    {
        public const string ModeKey = "Mode";

        public const string IdKey = "Id";

        public const string NameKey = "Name";

        private readonly IDictionary<string, string> _parameters = new Dictionary<string, string>();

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
            string value;
            return this._parameters.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Reads the mode once: it is cleared so that coming back to the page does not repeat it.
        /// </summary>
        public string TryGetMode()
        {
            var mode = this.TryGet(ModeKey);
            this._parameters.Remove(ModeKey);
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

        public void Add(string key, string value)
        {
            this._parameters[key] = value;
        }
    }
}
