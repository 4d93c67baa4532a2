// Stand-in for Windows.Storage.ApplicationDataLocality (Windows Runtime).
namespace Windows.Storage
{
    public enum ApplicationDataLocality
    {
        Local = 0,
        Roaming = 1,
        Temporary = 2,
    }
}
