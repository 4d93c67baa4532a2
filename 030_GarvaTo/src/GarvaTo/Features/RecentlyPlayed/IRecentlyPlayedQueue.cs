/*
 * Read-only, indexable sequence of played items that raises change notifications and marks one
 * item active, which Add and SwitchTo replace.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GarvaTo.Features.RecentlyPlayed
{
    public interface IRecentlyPlayedQueue<T> : IEnumerable<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        T ActiveSong { get; }

        void Add(T newActiveSong);

        void SwitchTo(IEnumerable<T> list, T newActiveSong);

        T this[int index] { get; }
    }
}
