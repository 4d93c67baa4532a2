/*
 * Lazily creates one account settings object with no dependencies and keeps returning it until
 * Clear empties the field or Rebind puts another implementation there.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_NokiaAccountSettings
    {
        private static INokiaAccountSettings _NokiaAccountSettings;
        public static INokiaAccountSettings Get(int depth = 0)
        {
            if (_NokiaAccountSettings != null)
            {
                return _NokiaAccountSettings;
            }
            // The lock is taken on the interface's Type object, so only the first callers contend;
            // once the field is set the unlocked check returns early.
            lock (typeof(INokiaAccountSettings))
            {
                if (_NokiaAccountSettings != null)
                {
                    return _NokiaAccountSettings;
                }
                NokiaAccountSettings nokiaAccountSettings = new NokiaAccountSettings();
                 _NokiaAccountSettings = nokiaAccountSettings;
            }
            return _NokiaAccountSettings;
        }

        public static void Clear()
        {
            _NokiaAccountSettings = null;
        }

        public static void Rebind(INokiaAccountSettings value)
        {
            _NokiaAccountSettings = value;
        }
    }
}
