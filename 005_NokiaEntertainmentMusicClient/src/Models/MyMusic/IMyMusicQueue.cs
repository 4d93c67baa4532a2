/*
 * Defines a playlist provider over local songs. It exposes an observable item list, total
 * duration, a settable position and track id, and a QueueChanged event. Queue is the only
 * awaitable way to add songs. Play is synchronous and has an overload that takes a start song.
 * Shuffle and Clear act on the current items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    internal interface IMyMusicQueue : IPlaylistProvider, IInitialisable
    {
        OptimisedObservableCollection<ObservableMyMusicLocalPlaylistItem> Items { get; }

        TimeSpan Duration { get; }

        int PositionIndex { get; set; }

        string TrackId { get; set; }

        event Action QueueChanged;

        Task<IPlaylistItem> ConfigureAsync(string storeId, SeedCollection seeds);

        void Shuffle();

        Task Queue(IList<IMyMusicSong> mediaList);

        void Play(IList<IMyMusicSong> mediaList);

        void Play(IList<IMyMusicSong> mediaList, IMyMusicSong startSong);

        void Clear();
    }
}
