namespace Nokia.Music.ClientSpecific
{
    using System;

    /// <summary>
    /// Share mix interface
    /// </summary>
    public interface IShareMix
    {
        /// <summary>
        /// Show share url
        /// </summary>
        /// <param name="uri">
        /// the shared uri
        /// </param>
        /// <param name="mixName">
        /// name of the mix
        /// </param>
        void ShareUrl(Uri uri, string mixName);
    }
}
