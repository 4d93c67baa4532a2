namespace Nokia.Music.Private.Types.Radio
{
    /// <summary>
    /// How far a play session strays from its seeds: Default leaves it to the service, SeedOnly
    /// plays only the seed artists, Contemporary keeps to their era, Discover mixes in new music.
    /// </summary>
    public enum PlaySessionDiscoveryMode
    {
        Default = 0,
        Discover = 1,
        Contemporary = 2,
        SeedOnly = 3
    }
}
