// Stand-in for Windows.Security.Cryptography.Core.HashAlgorithmNames (Windows Runtime).
namespace Windows.Security.Cryptography.Core
{
    public static class HashAlgorithmNames
    {
        public static string Md5 { get { return "MD5"; } }

        public static string Sha1 { get { return "SHA1"; } }

        public static string Sha256 { get { return "SHA256"; } }

        public static string Sha384 { get { return "SHA384"; } }

        public static string Sha512 { get { return "SHA512"; } }
    }
}
