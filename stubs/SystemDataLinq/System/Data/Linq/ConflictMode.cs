// Stand-in for System.Data.Linq.ConflictMode (LINQ to SQL on Windows Phone).
namespace System.Data.Linq
{
    public enum ConflictMode
    {
        FailOnFirstConflict,
        ContinueOnConflict
    }
}
