/*
 * Create returns a new, empty OptimisedObservableCollection of the requested element type each
 * time it is called.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities.Collections
{
    public class IncrementalCollectionFactory : IIncrementalCollectionFactory
    {
        public OptimisedObservableCollection<T> Create<T>(Func<int, Task> loadMore, Func<int> totalResultsFunc)
        {
            return new OptimisedObservableCollection<T>();
        }
    }
}
