/*
 * Describes now-playing state for a view. It combines play position, property change notification
 * and queue entry details with like and dislike commands, a popularity state and navigation hooks.
 */
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Music.Features.Lyrics;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Nokia.Media.MusicClient.Models.Media
{
    public enum TrackPopularityState
    {
        None,
        Like,
        Dislike,
        Disabled
    }

    public interface INowPlayingModel : IPlayPosition, INotifyPropertyChanged, IMediaQueueEntry
    {
        event EventHandler ActiveSongChanged;
        
        bool ActiveSongValidForPlayback { get; }
        bool AnySongPlayedInApp { get; }
        ICommand DislikeTrackCommand { get; }
        ICommand LikeTrackCommand { get; }
        /// <summary>
        /// This value is nullable, so the position percentage can be absent.
        /// </summary>
        double? PlayPositionPercentage { get; }
        TrackPopularityState Popularity { get; set; }
        bool ProgressIndeterminate { get; }
        bool ShowThumbs { get; }

        void NavigatedFrom();
        void NavigatedTo();
    }
}
