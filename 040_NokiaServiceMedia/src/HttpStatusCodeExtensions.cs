namespace Nokia.Service.Media
{
    using System.Net;

    /// <summary>
    /// Extension methods for HttpStatusCode.
    /// </summary>
    public static class HttpStatusCodeExtensions
    {
        /// <summary>
        /// Converts the <see cref="HttpStatusCode"/> to <see cref="ApiCommandStatusCode"/>.
        /// </summary>
        /// <param name="httpStatusCode">The http status code.</param>
        /// <returns>
        /// Returns <see cref="ApiCommandStatusCode"/> correspondant to the http status code.
        /// </returns>
        public static ApiCommandStatusCode ToApiCommandStatusCode(this HttpStatusCode httpStatusCode)
        {
            // The enum member name is parsed back by name, so a status code maps only if
            // ApiCommandStatusCode has a member spelled the same as the HttpStatusCode member.
            return EnumExtensions.Parse<ApiCommandStatusCode>(httpStatusCode.ToString());
        }
    }
}
