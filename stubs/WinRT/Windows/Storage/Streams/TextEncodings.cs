// Stand-in helper for the Windows Runtime's stream readers and writers: UnicodeEncoding to .NET encodings.
using System.Text;

namespace Windows.Storage.Streams
{
    internal static class TextEncodings
    {
        public static Encoding Of(UnicodeEncoding encoding)
        {
            switch (encoding)
            {
                case UnicodeEncoding.Utf16LE:
                    return new global::System.Text.UnicodeEncoding(false, false);
                case UnicodeEncoding.Utf16BE:
                    return new global::System.Text.UnicodeEncoding(true, false);
                default:
                    return new UTF8Encoding(false);
            }
        }
    }
}
