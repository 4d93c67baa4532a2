/*
 * Holds only an enum naming two directions, Encode and Decode.
 */
namespace Nokia.Noa.Sdk.Utilities
{
    internal enum PunyCodeConverter
    {
        Encode,
        Decode
    }
}
