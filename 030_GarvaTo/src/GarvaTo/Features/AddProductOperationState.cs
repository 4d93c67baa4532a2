/*
 * Outcomes of adding a product, with explicit values 1 to 9 after Unspecified, plus aliases.
 */
namespace GarvaTo.Features
{
    public enum AddProductOperationState
    {
        Unspecified,
        NotConnected = 1,
        ServiceIssue = 2,
        LimitedConnectivity = 3,
        SslError = 4,
        DiskFullError = 5,
        AccessDenied = 6,
        AgeRestricted = 7,
        AlreadyDownloaded = 8,
        Success = 9,
        // Members the callers name that this enum lacked, added after the existing ones.
        AlbumAlreadyAdded = AlreadyDownloaded,
        /// <summary>
        /// These aliases all equal AlreadyDownloaded (8), so each matches the same results.
        /// </summary>
        AlbumAlreadyExists = AlreadyDownloaded,
        AlreadyAvailableOffline = AlreadyDownloaded,
        /// <summary>
        /// MigrationDataUpgradeSuccessful takes 12, a value no other member uses.
        /// </summary>
        MigrationDataUpgradeSuccessful = 12,
        /// <summary>
        /// NoResponse equals Success (9), so the two cannot be told apart at run time.
        /// </summary>
        NoResponse = Success,
        ProductAlreadyAdded = AlreadyDownloaded,
        SongAlreadyAdded = AlreadyDownloaded
    }
}
