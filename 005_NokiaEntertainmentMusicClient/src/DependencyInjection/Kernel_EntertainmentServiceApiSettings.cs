/*
 * Creates one EntertainmentServiceApiSettings the first time it is asked for and returns it as
 * IEntertainmentServiceApiSettings. It takes no dependencies, so Get never calls another kernel.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_EntertainmentServiceApiSettings
    {
        private static IEntertainmentServiceApiSettings _EntertainmentServiceApiSettings;

        internal static IEntertainmentServiceApiSettings Get()
        {
            if (_EntertainmentServiceApiSettings != null)
            {
                return _EntertainmentServiceApiSettings;
            }

            var newEntertainmentServiceApiSettings = new EntertainmentServiceApiSettings();

            _EntertainmentServiceApiSettings = newEntertainmentServiceApiSettings;
            


            return _EntertainmentServiceApiSettings;
        }
        
        /// <summary>
        /// After Clear, the next Get builds a new settings object. References that were already
        /// handed out keep the old one.
        /// </summary>
        internal static void Clear()
        {
            _EntertainmentServiceApiSettings = null;
        }

        /// <summary>
        /// Rebind(null) has the same effect as Clear. Any other value is returned unchanged by
        /// later Get calls.
        /// </summary>
        internal static void Rebind(IEntertainmentServiceApiSettings value)
        {
            _EntertainmentServiceApiSettings = value;
        }


    }
}
