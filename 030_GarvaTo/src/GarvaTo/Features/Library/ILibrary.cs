using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.Library
{
    /// <summary>
    /// Local song library. ETag records which service version the library was last refreshed from.
    /// </summary>
    public interface ILibrary : IInitialisable
    {
        /// <summary>
        /// Compared with the service's value to decide whether the library must be refreshed; set
        /// via UpdateLibraryInfo.
        /// </summary>
        string ETag { get; }

        OptimisedObservableCollection<ISong> Songs { get; }
        Task Reset();
        void Add(ISong song);
        void Remove(ISong song);
        /// <summary>
        /// Applies a batch of changed songs in one call instead of repeated Add and Remove calls.
        /// </summary>
        void Update(IEnumerable<ISong> songs);

        /// <summary>
        /// Does not raise change events
        /// </summary>
        void Clear();

        /// <summary>
        /// Updates the persisted etag value used to determine if the library
        /// has to be refreshed from the service
        /// </summary>
        void UpdateLibraryInfo(string etag);
    }
}
