using System;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Features.Extensions
{
    public static class UriExtensions
    {
        /// <summary>
        /// Turns an app-relative address of a stored file (artwork saved for offline use) into the
        /// full native address; absolute addresses (web or already native) are returned as they are.
        /// </summary>
        public static Uri ConvertToFullNativeUri(this Uri uri, IFileOperations fileOperations)
        {
            if (uri == null || uri.IsAbsoluteUri || fileOperations == null)
            {
                return uri;
            }

            return fileOperations.CreateFullNativeUri(uri.OriginalString);
        }
    }
}
