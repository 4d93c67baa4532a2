namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// Interface for GuidGenerator
    /// </summary>
    public interface IGuidGenerator
    {
        /// <summary>
        /// Generates new string guid
        /// </summary>
        /// <returns>generated guid</returns>
        string GenerateGuid();
    }
}
