namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// This is an interface for lazy response info.
    /// </summary>
    public interface IApiResponseInfo
    {
        /// <summary>
        /// This is the last api response class, to adjust the application behavior correctly.
        /// </summary>
        Response LastApiResponse { get; }
    }
}
