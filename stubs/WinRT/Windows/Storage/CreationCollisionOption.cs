// Stand-in for Windows.Storage.CreationCollisionOption (Windows Runtime).
namespace Windows.Storage
{
    public enum CreationCollisionOption
    {
        GenerateUniqueName = 0,
        ReplaceExisting = 1,
        FailIfExists = 2,
        OpenIfExists = 3,
    }
}
