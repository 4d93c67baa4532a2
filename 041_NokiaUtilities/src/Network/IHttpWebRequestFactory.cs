namespace Nokia.Utilities.Network
{
    /// <summary>
    /// Http Web Request Factory
    /// </summary>
    public interface IHttpWebRequestFactory
    {
        /// <summary>
        /// Create a IHttpWebRequest instance.
        /// </summary>
        /// <returns>The created IHttpWebRequest</returns>
        IHttpWebRequest Create();
    }
}
