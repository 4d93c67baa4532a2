/*
 * Lazily creates one surveys settings object with no dependencies and caches it until Clear or
 * Rebind changes the field.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_SurveysSettings
    {
        private static ISurveysSettings _SurveysSettings;
        public static ISurveysSettings Get(int depth = 0)
        {
            if (_SurveysSettings != null)
            {
                return _SurveysSettings;
            }
            lock (typeof(ISurveysSettings))
            {
                // A thread blocked on the lock may find the field already filled by the thread
                // that held it.
                if (_SurveysSettings != null)
                {
                    return _SurveysSettings;
                }
                SurveysSettings surveysSettings = new SurveysSettings();
                 _SurveysSettings = surveysSettings;
            }
            return _SurveysSettings;
        }

        /// <summary>
        /// Clear only empties this field; any reference already handed out keeps pointing at the
        /// old object.
        /// </summary>
        public static void Clear()
        {
            _SurveysSettings = null;
        }

        public static void Rebind(ISurveysSettings value)
        {
            _SurveysSettings = value;
        }
    }
}
