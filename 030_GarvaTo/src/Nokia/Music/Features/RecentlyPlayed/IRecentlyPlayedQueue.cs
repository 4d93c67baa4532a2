using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Nokia.Music.Features.RecentlyPlayed
{
    /// <summary>
    /// The recently played switcher keeps track of what station/mix/playlist was played last.
    /// This makes it easy to 'switch' to the last played station - much like switching to the last played application.
    /// </summary>
    /// <typeparam name="T">the type of station to switch to last played station.</typeparam>
    public interface IRecentlyPlayedQueue<T> : IEnumerable<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {

        /// <returns>the currently playing item in the switch list</returns>
        T ActiveSong { get; }

        /// <returns>Adds a new song to the top of the stack</returns>
        void Add(T newActiveSong);

        /// <summary>
        /// Given an array of previously played stations and a new station to switch to,
        /// then this method replaces the current queue (with its previously played stations) 
        /// to use the provided stations array.  A new item is then added to the stack
        /// as the currently playing item.
        /// </summary>
        /// <param name="list">the previously played stations.</param>
        void SwitchTo(IEnumerable<T> list, T newActiveSong);


        /// <returns>the T at the given index.</returns>
        T this[Int32 index] { get; }
    }
}
