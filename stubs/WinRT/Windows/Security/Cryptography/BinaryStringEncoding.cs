// Stand-in for Windows.Security.Cryptography.BinaryStringEncoding (Windows Runtime).
namespace Windows.Security.Cryptography
{
    public enum BinaryStringEncoding
    {
        Utf8 = 0,
        Utf16LE = 1,
        Utf16BE = 2,
    }
}
