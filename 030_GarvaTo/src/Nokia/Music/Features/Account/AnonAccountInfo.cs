namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// Info about an anonymous user
    /// </summary>
    public sealed class AnonAccountInfo :
        IAccountInfo
    {
        /// <summary>
        /// Gets or sets the id of the user account.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the language of the user account.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the territory of the user account.
        /// </summary>
        public string Territory { get; set; }

        /// <summary>
        /// Gets or sets the user's <see cref="OAuthToken"/>.
        /// </summary>
        public OAuthToken Token { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; set; }
    }
}
