/*
 * Serves the FileHandler cached by Concrete_FileHandler through the IFileHandler interface, so
 * file access and Kernel_Serialiser share one object.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FileIO;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_FileHandler
    {
        private static IFileHandler _FileHandler;

        internal static IFileHandler Get()
        {
            if (_FileHandler != null)
            {
                return _FileHandler;
            }

            var newFileHandler = Concrete_FileHandler.Get();

            _FileHandler = newFileHandler;

            return newFileHandler;
        }
        
        internal static void Clear()
        {
            _FileHandler = null;
        }

        /// <summary>
        /// A rebound value replaces only this interface view. Kernel_Serialiser and
        /// Concrete_FileHandler still return the concrete FileHandler.
        /// </summary>
        internal static void Rebind(IFileHandler value)
        {
            _FileHandler = value;
        }


    }
}
