// Stand-in for System.Data.Linq.ITable (LINQ to SQL on Windows Phone).
using System.Collections;
using System.Linq;

namespace System.Data.Linq
{
    public interface ITable : IQueryable
    {
        DataContext Context { get; }

        void InsertOnSubmit(object entity);

        void InsertAllOnSubmit(IEnumerable entities);

        void DeleteOnSubmit(object entity);

        void DeleteAllOnSubmit(IEnumerable entities);
    }
}
