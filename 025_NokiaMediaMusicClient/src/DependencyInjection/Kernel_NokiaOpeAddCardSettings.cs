/*
 * Lazily creates one add-card settings object with no dependencies and returns the cached instance
 * on every later call.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_NokiaOpeAddCardSettings
    {
        private static INokiaOpeAddCardSettings _NokiaOpeAddCardSettings;
        public static INokiaOpeAddCardSettings Get(int depth = 0)
        {
            if (_NokiaOpeAddCardSettings != null)
            {
                return _NokiaOpeAddCardSettings;
            }
            // The second null check inside the lock means two threads that both saw null still
            // store only one object.
            lock (typeof(INokiaOpeAddCardSettings))
            {
                if (_NokiaOpeAddCardSettings != null)
                {
                    return _NokiaOpeAddCardSettings;
                }
                NokiaOpeAddCardSettings nokiaOpeAddCardSettings = new NokiaOpeAddCardSettings();
                 _NokiaOpeAddCardSettings = nokiaOpeAddCardSettings;
            }
            return _NokiaOpeAddCardSettings;
        }

        /// <summary>
        /// After Clear, the next Get builds a fresh object; references already handed out keep the
        /// old one.
        /// </summary>
        public static void Clear()
        {
            _NokiaOpeAddCardSettings = null;
        }

        public static void Rebind(INokiaOpeAddCardSettings value)
        {
            _NokiaOpeAddCardSettings = value;
        }
    }
}
