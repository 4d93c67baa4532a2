/*
 * Serves the FileHandler from Concrete_FileHandler as ISerialiser. The exception logger and the My
 * Music queue get their serialiser from here.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Private.Serialisation;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_Serialiser
    {
        private static ISerialiser _Serialiser;

        internal static ISerialiser Get()
        {
            if (_Serialiser != null)
            {
                return _Serialiser;
            }

            // Reaching Concrete_FileHandler may build the FileHandler and resolve the dispatcher.
            // The first creation of the dispatcher in turn asks Kernel_ExceptionLogger for a
            // logger.
            var newSerialiser = Concrete_FileHandler.Get();

            _Serialiser = newSerialiser;

            return newSerialiser;
        }
        
        internal static void Clear()
        {
            _Serialiser = null;
        }

        internal static void Rebind(ISerialiser value)
        {
            _Serialiser = value;
        }


    }
}
