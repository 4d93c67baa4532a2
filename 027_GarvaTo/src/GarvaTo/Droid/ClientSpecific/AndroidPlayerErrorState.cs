namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Values match Android MediaPlayer error and extra codes, so raw codes can be cast directly.
    /// Unknown is -1, and the negative values come from the extra codes.
    /// </summary>
    public enum AndroidPlayerErrorState
    {
        //Error codes have been taken from here:
        //http://developer.android.com/reference/android/media/MediaPlayer.OnErrorListener.html

        // There was an unknown error
        Unknown = -1,

        /// Bitstream is not conforming to the related coding standard or file spec.
        MediaNotValid = 200,

        /// Media server died.
        /// In this case, the application must release the MediaPlayer object and instantiate a new one.
        MediaServerDied = 100,

        /// Some operation takes too long to complete, usually more than 3-5 seconds.
        MediaTimedOut = -110,

        ///General file system error. File might have been deleted whilst we attempted to play it.
        FileOrNetworkOperationError = -1004,

        ///Bitstream not conforming to the related coding standard or file spec. 
        ///Encoded stream might be broken. 
        MediaMalformed = -1007,

        ///Bitstream is conforming to the related coding standard or file spec, but media framework does not support the feature. 
        MediaUnsupported = -1010
    };
}
