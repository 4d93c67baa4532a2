/*
 * Binary serializer version numbers; version one is currently both the serializer and header
 * version.
 */
namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    internal static class BinarySerializerHeaderVersions
    {
        public const short BinaryVersionOne = 1;
        public const short CurrentBinaryVersion = 1;
        public const short CurrentHeaderVersion = 1;
    }
}
