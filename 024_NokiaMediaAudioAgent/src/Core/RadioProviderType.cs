namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Specifies the type of radio provider
    /// </summary>
    public enum RadioProviderType
    {
        /// <summary>
        /// None is pinned to zero so that a default or unset stored value reads as no provider.
        /// </summary>
        None = 0,
        Mix,
        Artist,
        Preview,
        PlayMe
    }
}
