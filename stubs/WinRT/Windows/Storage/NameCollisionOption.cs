// Stand-in for Windows.Storage.NameCollisionOption (Windows Runtime).
namespace Windows.Storage
{
    public enum NameCollisionOption
    {
        GenerateUniqueName = 0,
        ReplaceExisting = 1,
        FailIfExists = 2,
    }
}
