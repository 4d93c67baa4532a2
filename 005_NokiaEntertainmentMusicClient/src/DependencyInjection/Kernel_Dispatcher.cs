/*
 * Creates the one ApplicationDispatcher that the kernels share and attaches the exception logger
 * as its ErrorLoggingService.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_Dispatcher
    {
        private static IDispatcher _Dispatcher;

        internal static IDispatcher Get()
        {
            if (_Dispatcher != null)
            {
                return _Dispatcher;
            }

            var newDispatcher = new ApplicationDispatcher();

            // The dispatcher is stored first for a reason. The logger's serialiser is the
            // FileHandler, and wiring that handler calls Kernel_Dispatcher.Get again. It must
            // receive this cached instance rather than a second dispatcher.
            _Dispatcher = newDispatcher;
            
            newDispatcher.ErrorLoggingService = Kernel_ExceptionLogger.Get();

            return _Dispatcher;
        }
        
        internal static void Clear()
        {
            _Dispatcher = null;
        }

        internal static void Rebind(IDispatcher value)
        {
            _Dispatcher = value;
        }


    }
}
