// Stand-in for System.Data.Linq.Mapping.UpdateCheck (LINQ to SQL on Windows Phone).
namespace System.Data.Linq.Mapping
{
    public enum UpdateCheck
    {
        Always,
        Never,
        WhenChanged
    }
}
