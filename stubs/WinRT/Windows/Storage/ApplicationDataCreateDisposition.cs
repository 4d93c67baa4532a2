// Stand-in for Windows.Storage.ApplicationDataCreateDisposition (Windows Runtime).
namespace Windows.Storage
{
    public enum ApplicationDataCreateDisposition
    {
        Always = 0,
        Existing = 1,
    }
}
