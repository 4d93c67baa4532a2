namespace Nokia.Music.ViewModels.FTU
{
    /// <summary>
    /// The error codes shown with the error dialogs of the first-time-use artist search (see
    /// ArtistSearchViewModel); the service's status code follows <see cref="ArtistSeedSearchCode"/>.
    /// </summary>
    internal static class ErroDialogContext
    {
        public const string ArtistSeedSeach = "ASVM1";

        public const string ArtistSeedSeachNetworkLimited = "ASVM2";

        public const string ArtistSeedSearchCode = "ASVM3_";
    }
}
