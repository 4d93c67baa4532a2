namespace Nokia.Utilities.Collections
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Represents a list of virtualised items.
    /// </summary>
    /// <typeparam name="T">The data type held in the VirtualisedDataItem wrapper</typeparam>
    public interface IVirtualisedListSource<T> : IList<VirtualisedDataItem<T>>, IReadOnlyList<VirtualisedDataItem<T>>, IList, INotifyPropertyChanged, INotifyCollectionChanged where T : class
    {
        /// <summary>
        /// Gets number of items in each virtualised batch
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// Gets number of pages in our range
        /// </summary>
        int Pages { get; }

        /// <summary>
        /// Initialises the data source to a starting position waiting for RequestData to be called.
        /// </summary>
        void Initialise();

        /// <summary>
        /// Initialises the data source with the specified number of VirtualisedDataItem entities.
        /// </summary>
        /// <param name="data">The items</param>
        /// <param name="totalCount">The total count of items available</param>
        void InitialiseWithData(IEnumerable<VirtualisedDataItem<T>> data, int totalCount);

        /// <summary>
        /// Request the source free any unnecessary memory.
        /// </summary>
        void FreeMemory();
    }
}
