using System;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Like/dislike state of the playing track, kept in the background audio process next to the
    /// player. A like or dislike pressed twice is taken back; a dislike also asks for the track to
    /// be skipped. The player resets the state on every new track.
    /// </summary>
    public class PreferencesModel : IThumbs
    {
        private readonly ICurrentStoreConfiguration _config;
        private ThumbState _thumbState = ThumbState.Neutral;

        public PreferencesModel(ICurrentStoreConfiguration config)
        {
            _config = config;
        }

        public event EventHandler<ThumbsEventArgs> OnThumbChange;

        public event EventHandler OnSkip;

        public ThumbState ThumbState
        {
            get { return _thumbState; }
        }

        public bool ShowThumbs
        {
            get { return _config.IsTrackThumbsEnabled; }
        }

        public void Up()
        {
            if (_thumbState == ThumbState.Liked)
            {
                Change(ThumbState.Neutral, ThumbAction.Unlike);
            }
            else
            {
                Change(ThumbState.Liked, ThumbAction.Like);
            }
        }

        public void Down()
        {
            if (_thumbState == ThumbState.Disliked)
            {
                Change(ThumbState.Neutral, ThumbAction.Undislike);
                return;
            }

            Change(ThumbState.Disliked, ThumbAction.Dislike);

            // A disliked track is not played on.
            var skip = OnSkip;
            if (skip != null)
            {
                skip(this, EventArgs.Empty);
            }
        }

        public void Reset()
        {
            if (_thumbState == ThumbState.Neutral)
            {
                return;
            }

            _thumbState = ThumbState.Neutral;
            Raise(null);
        }

        private void Change(ThumbState state, ThumbAction action)
        {
            _thumbState = state;
            Logger.Info(this, "PreferencesModel - {0}", action);
            Raise(action);
        }

        private void Raise(ThumbAction? action)
        {
            var handler = OnThumbChange;
            if (handler != null)
            {
                handler(this, new ThumbsEventArgs(action, _thumbState));
            }
        }
    }
}
