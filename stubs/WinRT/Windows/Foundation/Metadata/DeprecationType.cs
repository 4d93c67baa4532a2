// Stand-in for Windows.Foundation.Metadata.DeprecationType (Windows Runtime). The project imports
// Windows.Foundation.Metadata but calls nothing in it; this type gives the namespace a member.
namespace Windows.Foundation.Metadata
{
    public enum DeprecationType
    {
        Deprecate = 0,
        Remove = 1,
    }
}
