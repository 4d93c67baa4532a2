/*
 * Database upgrade states; NoPreviousDatabase is another name for NoDatabase.
 */
namespace GarvaTo.Features
{
    public enum DatabaseUpgradeState
    {
        NotSet,
        NoDatabase,
        NoUpgradeRequired,
        UpgradeRequired,
        NoPreviousDatabase = NoDatabase,
    }
}
