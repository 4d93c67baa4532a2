namespace Nokia.Utilities.Network
{
    using System.Net;

    /// <summary>
    /// Wrapper for HttpWebResponse and WebResponse to encapsulate methods used in our app and return
    /// our own wrapper for WebResponse and HttpWebResponse
    /// </summary>
    public interface IHttpWebResponse : IWebResponse
    {
        /// <summary>
        /// Gets the cookies that are associated with this response.
        /// </summary>
        CookieCollection Cookies { get; }

        /// <summary>
        /// Gets the method that is used to return the response.
        /// </summary>
        string Method { get; }

        /// <summary>
        /// Gets the status of the response.
        /// </summary>
        HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Gets the status description returned with the response.
        /// </summary>
        string StatusDescription { get; }
    }
}
