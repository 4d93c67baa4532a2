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

        /// <summary>A track acquired under the unlimited-music subscription on this device.</summary>
        NMU,

        /// <summary>A track acquired for streaming.</summary>
        Stream,
    }
}
