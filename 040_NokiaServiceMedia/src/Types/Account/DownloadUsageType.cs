namespace Nokia.Service.Media.Types.Account
{
    /// <summary>
    /// The kind of right under which a track is acquired.
    /// </summary>
    public enum DownloadUsageType
    {
        /// <summary>A bought track, kept for good.</summary>
        Alc,

        /// <summary>A track that comes with an unlimited-music subscription.</summary>
        Cwm,

        /// <summary>A track acquired under the unlimited-music subscription on this device: the phone app's name for Cwm.</summary>
        NMU = Cwm,

        /// <summary>The phone app's name for a track it acquires for the user to keep (a purchase): Alc.</summary>
        Stream = Alc,
    }
}
