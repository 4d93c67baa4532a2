using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds one shared INokiaAccountSettings for the app, built on the first call to Get and
    /// returned on every call after that.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_NokiaAccountSettings
    {
        private static INokiaAccountSettings _NokiaAccountSettings;

        internal static INokiaAccountSettings Get()
        {
            // A null field means nothing is bound yet, so binding null through Rebind makes the
            // next Get build a new instance.
            if (_NokiaAccountSettings != null)
            {
                return _NokiaAccountSettings;
            }

            return _NokiaAccountSettings = new NokiaAccountSettings();
        }

        internal static void Clear()
        {
            // Later Get calls build a new instance, but objects that already took the old one keep
            // it.
            _NokiaAccountSettings = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="INokiaAccountSettings"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="INokiaAccountSettings"/></param>
        internal static void Rebind(INokiaAccountSettings value)
        {
            _NokiaAccountSettings = value;
        }
    }
}
