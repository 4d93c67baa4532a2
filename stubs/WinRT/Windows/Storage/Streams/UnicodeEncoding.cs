// Stand-in for Windows.Storage.Streams.UnicodeEncoding (Windows Runtime).
namespace Windows.Storage.Streams
{
    public enum UnicodeEncoding
    {
        Utf8 = 0,
        Utf16LE = 1,
        Utf16BE = 2,
    }
}
