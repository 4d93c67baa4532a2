/*
 * Lazily creates one shared ResponseErrorHandler and then sets its DeviceNetworkInformation from
 * Kernel_DeviceNetworkInformation. The object is built and stored under a lock with a second null
 * check, and the property is set after the lock is released. Every view model helper here assigns
 * its ResponseErrorHandler from this Get, so they all share this one object until Clear or Rebind
 * replaces it.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ResponseErrorHandler 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler
            _ResponseErrorHandler;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler Get(int depth = 0)
        {
            if (_ResponseErrorHandler != null)
            {
                return _ResponseErrorHandler;
            }

            // Typed as the concrete class because DeviceNetworkInformation is set on it below.
            global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.ResponseErrorHandler result;
            lock (typeof(global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler))
            {
                if (_ResponseErrorHandler != null)
                {
                    return _ResponseErrorHandler;
                }

                result = new global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.ResponseErrorHandler();
                _ResponseErrorHandler = result;
            }

            // Set after the field is stored, so a Get path that returns here during this call
            // receives this handler instead of building another.
            result.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            return _ResponseErrorHandler;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler.
        /// </summary>
        public static void Clear()
        {
            _ResponseErrorHandler = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.ErrorHandler.IResponseErrorHandler value)
        {
            // Passing null behaves like Clear.
            _ResponseErrorHandler = value;
        }
    }
}
