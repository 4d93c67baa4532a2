// Stand-in for Microsoft.Phone.Data.Linq.Extensions (Windows Phone LINQ to SQL extension methods).
using System.Data.Linq;

namespace Microsoft.Phone.Data.Linq
{
    public static class Extensions
    {
        public static DatabaseSchemaUpdater CreateDatabaseSchemaUpdater(this DataContext dataContext)
        {
            return new DatabaseSchemaUpdater(dataContext, dataContext.DatabasePath);
        }
    }
}
