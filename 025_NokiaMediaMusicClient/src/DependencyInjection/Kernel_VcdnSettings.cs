/*
 * Lazily creates one VcdnSettings object with no dependencies and returns the cached instance on
 * every later call.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_VcdnSettings
    {
        private static IVcdnSettings _VcdnSettings;
        public static IVcdnSettings Get(int depth = 0)
        {
            if (_VcdnSettings != null)
            {
                return _VcdnSettings;
            }
            lock (typeof(IVcdnSettings))
            {
                if (_VcdnSettings != null)
                {
                    return _VcdnSettings;
                }
                // Built with no arguments inside the lock, so only the caller that finds the field
                // null under the lock constructs it.
                VcdnSettings vcdnSettings = new VcdnSettings();
                 _VcdnSettings = vcdnSettings;
            }
            return _VcdnSettings;
        }

        public static void Clear()
        {
            _VcdnSettings = null;
        }

        /// <summary>
        /// Passing null makes the next Get build a new object, the same as calling Clear.
        /// </summary>
        public static void Rebind(IVcdnSettings value)
        {
            _VcdnSettings = value;
        }
    }
}
