using System;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// Generates new Guids
    /// </summary>
    public class GuidGenerator : IGuidGenerator
    {
        /// <summary>
        /// Generates new string guid
        /// </summary>
        /// <returns>generated guid</returns>
        public string GenerateGuid()
        {
            // Default format, e.g. 32 hex digits in 8-4-4-4-12 groups with hyphens.
            return Guid.NewGuid().ToString();
        }
    }
}
