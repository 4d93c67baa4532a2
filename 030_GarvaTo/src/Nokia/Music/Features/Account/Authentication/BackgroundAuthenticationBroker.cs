namespace Nokia.Music.Features.Account.Authentication
{
    using System.Threading.Tasks;

    /// <summary>
    ///     Only exists for enabling the windows phone platform to use background deserialisation.
    ///     Protects against the accidental calling of tile authentication operations. Authentication
    ///     operations within tiles should be handled by falling back to anonymous login.
    /// </summary>
    public sealed class BackgroundAuthenticationBroker : IAuthenticationBroker
    {
        /// <summary>
        ///     Always fails, as authentication is not available in the background
        /// </summary>
        /// <param name="startUrl">The start url</param>
        /// <param name="endurl"> The end url</param>
        /// <returns>An authentication result</returns>
        public Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl)
        {
            // Never attempts authentication; the URLs are ignored and the result is always Fail
            // with no further data, which counts as a critical failure under AuthResult.IsFailure.
            return Task.FromResult(new AuthenticationResult(AuthStatus.Fail, null, null));
        }
    }
}
