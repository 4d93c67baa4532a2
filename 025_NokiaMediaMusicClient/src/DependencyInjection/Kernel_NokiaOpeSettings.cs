/*
 * Lazily creates one settings object with no dependencies, caching it in a static field shared by
 * all callers.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_NokiaOpeSettings
    {
        private static INokiaOpeSettings _NokiaOpeSettings;
        /// <summary>
        /// The depth argument is not used here, since construction needs no dependency lookups.
        /// </summary>
        public static INokiaOpeSettings Get(int depth = 0)
        {
            if (_NokiaOpeSettings != null)
            {
                return _NokiaOpeSettings;
            }
            lock (typeof(INokiaOpeSettings))
            {
                if (_NokiaOpeSettings != null)
                {
                    return _NokiaOpeSettings;
                }
                NokiaOpeSettings nokiaOpeSettings = new NokiaOpeSettings();
                 _NokiaOpeSettings = nokiaOpeSettings;
            }
            return _NokiaOpeSettings;
        }

        public static void Clear()
        {
            _NokiaOpeSettings = null;
        }

        /// <summary>
        /// Whatever is passed, including null, becomes what the next Get checks; null makes Get
        /// build a new object.
        /// </summary>
        public static void Rebind(INokiaOpeSettings value)
        {
            _NokiaOpeSettings = value;
        }
    }
}
