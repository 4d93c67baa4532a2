/*
 * Bounds and defaults for bundle size and cached file count. Each default lies inside its own
 * range: 10 within 1 to 100, and 20 within 1 to 50.
 */
using System;

namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for bundle constraints
    /// </summary>
    static class BundleConstants
    {
        #region Properties, public

        internal const Int32 MINIMUM_BUNDLE_SIZE_DEFAULT = 10;
        internal const Int32 MINIMUM_BUNDLE_SIZE = 1;
        internal const Int32 MAXIMUM_BUNDLE_SIZE = 100;
        
        internal const Int32 MAXIMUM_FILES_IN_CACHE_DEFAULT = 20;
        internal const Int32 MINIMUM_FILES_IN_CACHE = 1;
        internal const Int32 MAXIMUM_FILES_IN_CACHE = 50;

	    internal const double SINGLE_EVENT_SIZE = 0.200;

        #endregion
    }
}
