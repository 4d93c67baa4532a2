// Stand-in for System.Data.Linq.RefreshMode (LINQ to SQL on Windows Phone).
namespace System.Data.Linq
{
    public enum RefreshMode
    {
        KeepCurrentValues,
        KeepChanges,
        OverwriteCurrentValues
    }
}
