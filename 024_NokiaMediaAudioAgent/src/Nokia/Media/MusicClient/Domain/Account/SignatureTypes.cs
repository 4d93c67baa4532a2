namespace Nokia.Media.MusicClient.Domain.Account
{
    /// <summary>
    /// The signature methods of OAuth 1.0.
    /// </summary>
    internal enum SignatureTypes
    {
        HMACSHA1,
        PLAINTEXT,
        RSASHA1
    }
}
