namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Errors the sign-in page reports by name through the authenticator's Error event.
    /// </summary>
    public enum ClientError
    {
        /// <summary>The page went to an address the web view cannot show (not http or https).</summary>
        UnsupportedScheme,

        /// <summary>The page could not be loaded.</summary>
        PageLoadFailed,

        /// <summary>The native sign-in of a provider failed.</summary>
        NativeSignInFailed
    }
}
