/*
 * Pairs a grouping collection with a data collection. Both must be ObservableMediaCollectionBase
 * subclasses with parameterless constructors over IIndexed reference types.
 */
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    internal interface IObservableMediaCollectionContainer<TGroupingContainer, TDataContainer, TGroup, TData>
        where TGroupingContainer : ObservableMediaCollectionBase<TGroup>, new()
        where TDataContainer : ObservableMediaCollectionBase<TData>, new()
        where TGroup : class, IIndexed
        where TData : class, IIndexed
    {
        TGroupingContainer Grouping { get; }

        TDataContainer Data { get; }
    }
}
