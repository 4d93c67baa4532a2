// Stand-in for Windows.Storage.Provider.FileUpdateStatus (Windows Runtime).
namespace Windows.Storage.Provider
{
    public enum FileUpdateStatus
    {
        Incomplete = 0,
        Complete = 1,
        UserInputNeeded = 2,
        CurrentlyUnavailable = 3,
        Failed = 4,
        CompleteAndRenamed = 5,
    }
}
