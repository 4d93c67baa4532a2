using System;

namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Constants used when parsing assembly versions.
    /// </summary>
    internal static class AssemblyConstants
    {
        /// <summary>
        /// In a bookmark formatted value of #.#.#.#, this is the number of components (ie 4)
        /// </summary>
        internal const Int32 VERSION_FIELD_COMPONENT_COUNT = 4;
    }
}
