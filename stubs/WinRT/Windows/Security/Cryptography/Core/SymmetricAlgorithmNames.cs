// Stand-in for Windows.Security.Cryptography.Core.SymmetricAlgorithmNames (Windows Runtime).
namespace Windows.Security.Cryptography.Core
{
    public static class SymmetricAlgorithmNames
    {
        public static string AesCbc { get { return "AES_CBC"; } }

        public static string AesCbcPkcs7 { get { return "AES_CBC_PKCS7"; } }

        public static string AesEcb { get { return "AES_ECB"; } }

        public static string AesEcbPkcs7 { get { return "AES_ECB_PKCS7"; } }
    }
}
