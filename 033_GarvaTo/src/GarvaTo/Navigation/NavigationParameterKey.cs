namespace GarvaTo.Navigation
{
    /// <summary>
    /// Batch of keys that are used within the different platform implementations
    /// for the application: e.g. BackStack.Adapter.WindowsPhone
    /// </summary>
    /// <remarks>
    /// Because only a strings are allowed as query string parameters, the default
    /// enum values can be used for serialising/deserialising navigation parameters.
    /// </remarks>
    public enum NavigationParameterKey
    {
        /// <summary>
        /// True to show the mini player if one is available.
        /// </summary>
        ShowMiniPlayerIfAvailable,

        /// <summary>
        /// True to show the mini player with the animation if one is available.
        /// </summary>
        ShowMiniPlayerWithAnimationIfAvailable,
    }
}
