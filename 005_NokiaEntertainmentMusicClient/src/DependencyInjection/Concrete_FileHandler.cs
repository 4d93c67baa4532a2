/*
 * Creates one FileHandler the first time it is asked for, keeps it, and gives it the dispatcher as
 * a property. Kernel_FileHandler and Kernel_Serialiser both hand out this same object, and Clear
 * or Rebind change what later calls receive.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FileIO;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Concrete_FileHandler
    {
        private static FileHandler _FileHandler;

        internal static FileHandler Get()
        {
            if (_FileHandler != null)
            {
                return _FileHandler;
            }

            var newFileHandler = new FileHandler();

            // The handler is cached before its Dispatcher is set. A lookup chain that comes back
            // to this Get during that step therefore receives this instance and does not start a
            // second build.
            _FileHandler = newFileHandler;
            
            newFileHandler.Dispatcher = Kernel_Dispatcher.Get();

            return _FileHandler;
        }
        
        internal static void Clear()
        {
            _FileHandler = null;
        }

        internal static void Rebind(FileHandler value)
        {
            _FileHandler = value;
        }


    }
}
