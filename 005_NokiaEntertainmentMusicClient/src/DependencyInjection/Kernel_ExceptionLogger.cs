/*
 * Creates the shared ExceptionLogger from the serialiser, version-model and device-identifier
 * kernels, which are passed to its constructor.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Errors;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_ExceptionLogger
    {
        private static IExceptionLogger _ExceptionLogger;

        internal static IExceptionLogger Get()
        {
            if (_ExceptionLogger != null)
            {
                return _ExceptionLogger;
            }

            // These three dependencies are resolved before the field is assigned. So, unlike the
            // kernels that wire properties, a chain that returns to Kernel_ExceptionLogger.Get
            // during this call finds the field still null.
            var newExceptionLogger = new ExceptionLogger(Kernel_Serialiser.Get(), Kernel_VersionModel.Get(), Kernel_DeviceIdentifier.Get());

            _ExceptionLogger = newExceptionLogger;
            


            return _ExceptionLogger;
        }
        
        internal static void Clear()
        {
            _ExceptionLogger = null;
        }

        internal static void Rebind(IExceptionLogger value)
        {
            _ExceptionLogger = value;
        }


    }
}
