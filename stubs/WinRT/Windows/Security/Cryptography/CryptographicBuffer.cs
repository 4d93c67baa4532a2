// Stand-in for Windows.Security.Cryptography.CryptographicBuffer (Windows Runtime); hands on to .NET.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography
{
    public static class CryptographicBuffer
    {
        public static IBuffer GenerateRandom(uint length)
        {
            return RandomNumberGenerator.GetBytes((int)length).AsBuffer();
        }

        public static void CopyToByteArray(IBuffer buffer, out byte[] value)
        {
            value = buffer == null ? null : buffer.ToArray();
        }

        public static IBuffer CreateFromByteArray(byte[] value)
        {
            return ((byte[])value.Clone()).AsBuffer();
        }

        public static IBuffer ConvertStringToBinary(string value, BinaryStringEncoding encoding)
        {
            return Encoding(encoding).GetBytes(value).AsBuffer();
        }

        public static string EncodeToBase64String(IBuffer buffer)
        {
            return Convert.ToBase64String(buffer.ToArray());
        }

        public static IBuffer DecodeFromBase64String(string value)
        {
            return Convert.FromBase64String(value).AsBuffer();
        }

        private static Encoding Encoding(BinaryStringEncoding encoding)
        {
            switch (encoding)
            {
                case BinaryStringEncoding.Utf16LE:
                    return new global::System.Text.UnicodeEncoding(false, false);
                case BinaryStringEncoding.Utf16BE:
                    return new global::System.Text.UnicodeEncoding(true, false);
                default:
                    return new UTF8Encoding(false);
            }
        }
    }
}
