using System;

namespace GarvaTo.ClientSpecific
{
    /// <summary>
    /// Used to share a link to a mix via the target platforms sharing functionality
    /// </summary>
    public interface IShareMix
    {
        /// <summary>
        /// Share's the given link to a mix via the target platforms sharing functionality
        /// </summary>
        /// <param name="uri">The link to share.</param>
        /// <param name="mixName">The name of the mix being shared.</param>
        void ShareUrl(Uri uri, String mixName);
    }
}
