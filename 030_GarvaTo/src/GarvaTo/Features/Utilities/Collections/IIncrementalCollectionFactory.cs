/*
 * Creates an observable collection that loads more items through loadMore and reads its total
 * count from totalResultsFunc.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities.Collections
{
    public interface IIncrementalCollectionFactory
    {
        OptimisedObservableCollection<T> Create<T>(Func<int, Task> loadMore, Func<int> totalResultsFunc);
    }
}
