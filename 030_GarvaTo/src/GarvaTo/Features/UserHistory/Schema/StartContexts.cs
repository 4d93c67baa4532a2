namespace GarvaTo.Features.UserHistory.Schema
{
    /// <summary>
    /// How the app was launched. The values are implicit, so the order of entries matters.
    /// </summary>
    public enum StartContexts
    {
        /// <summary>
        /// Unknown is 0 and is the default value when no context is set.
        /// </summary>
        Unknown,
        // Launch after clicking on a sharing deeplink (allows us to identify where the user came from and appropriately modify the navigation)
        Deeplink,
        // Launch after clicking on a sharing deeplink file (allows us to identify where the user came from and appropriately modify the navigation)
        File,
        // Generic launch (covers both regular tile interactions and clicking notifications)
        Launch,
        // Launch from tapping a tile that has been pinned to the user's start screen
        PinnedTile,
        // Launch from the os wide search
        Search
    }
}
