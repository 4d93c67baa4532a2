// Stand-in for Windows.Security.Cryptography.Core.MacAlgorithmNames (Windows Runtime).
namespace Windows.Security.Cryptography.Core
{
    public static class MacAlgorithmNames
    {
        public static string HmacMd5 { get { return "HMAC_MD5"; } }

        public static string HmacSha1 { get { return "HMAC_SHA1"; } }

        public static string HmacSha256 { get { return "HMAC_SHA256"; } }

        public static string HmacSha384 { get { return "HMAC_SHA384"; } }

        public static string HmacSha512 { get { return "HMAC_SHA512"; } }
    }
}
