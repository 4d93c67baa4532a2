namespace GarvaTo.Features
{
    using System;
    using Nokia.Music.Private.Types.Advertising;

    /// <summary>
    /// Arguments for an ad event.
    /// </summary>
    public class AdEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the type of the ad.
        /// </summary>
        /// <value>
        /// The <see cref="GarvaTo.Private.Types.Advertising.AdType"/> value used to request this ad.
        /// </value>
        public AdType AdvertType { get; private set; }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>
        /// This value is populated if the ad failed with an error.
        /// </value>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="AdEventArgs"/> class.
        /// </summary>
        /// <param name="adtype"><see cref="GarvaTo.Private.Types.Advertising.AdType"/></param>
        /// <param name="errorCode">Error code</param>
        public AdEventArgs(AdType adtype, int errorCode = 0)
        {
            // An error code of 0 is the default and is used when no error is reported.
            this.AdvertType = adtype;
            this.ErrorCode = errorCode;
        }
    }
}
