using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Serialization.Binary.Interfaces;

namespace Nokia.Analytics.Internal.Serialization.Binary.Implementation
{
    /// <summary>
    /// Contains constants for identifying the current header version that ties to a serialization-deserialization layout / compatible transform available.
    /// Needs to be incremented any time a change is made to a binary serializer transform such that deserialized data is guaranteed mismatch.
    /// </summary>
    internal static class BinarySerializerHeaderVersions
    {
        /// <summary>
        /// 1 string based method node types
        /// </summary>
        public const short BinaryVersionOne = 1;
        
        /// <summary>
        /// The latest valid serialization format version.
        /// </summary>
        public const short CurrentBinaryVersion = 1;
        
        /// <summary>
        /// The latest valid header format version
        /// </summary>
        public const short CurrentHeaderVersion = 1;
        
    }
}
