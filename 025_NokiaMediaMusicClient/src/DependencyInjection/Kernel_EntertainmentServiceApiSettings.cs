/*
 * Lazily creates one entertainment service API settings object with no dependencies and returns it
 * on every later call until Clear empties the field or Rebind puts another implementation in its
 * place.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_EntertainmentServiceApiSettings
    {
        private static IEntertainmentServiceApiSettings _EntertainmentServiceApiSettings;
        public static IEntertainmentServiceApiSettings Get(int depth = 0)
        {
            // The unlocked check serves the common case; the check repeated under the lock stops
            // two threads that both saw null from each storing their own instance.
            if (_EntertainmentServiceApiSettings != null)
            {
                return _EntertainmentServiceApiSettings;
            }
            lock (typeof(IEntertainmentServiceApiSettings))
            {
                if (_EntertainmentServiceApiSettings != null)
                {
                    return _EntertainmentServiceApiSettings;
                }
                EntertainmentServiceApiSettings entertainmentServiceApiSettings = new EntertainmentServiceApiSettings();
                 _EntertainmentServiceApiSettings = entertainmentServiceApiSettings;
            }
            return _EntertainmentServiceApiSettings;
        }

        public static void Clear()
        {
            _EntertainmentServiceApiSettings = null;
        }

        public static void Rebind(IEntertainmentServiceApiSettings value)
        {
            _EntertainmentServiceApiSettings = value;
        }
    }
}
