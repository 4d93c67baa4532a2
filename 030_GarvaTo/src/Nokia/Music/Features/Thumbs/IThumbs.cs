using System;
using Nokia.Music.Features.Player;

namespace Nokia.Music.Features.Thumbs
{
    /// <summary>
    /// A class which represents a thumbs action i.e. like or dislike.
    /// This will control the display of thumbs iconography and link to the Player
    /// </summary>
    public interface IThumbs
    {
        /// <summary>
        /// returns the current state of the thumb 
        /// indicates whether song is liked, disliked or in neutral state
        /// </summary>
        ThumbState ThumbState { get; }

        /// <summary>
        /// returns a status describing whether or not Thumbs can currently be shown
        /// </summary>
        bool ShowThumbs { get; }

        /// <summary>
        /// Moves the Thumbs Up 
        /// </summary>
        void Up();

        /// <summary>
        /// Moves the Thumbs Down
        /// </summary>
        void Down();
    }

    /// <summary>
    /// Neutral is the default value because it comes first and so equals zero.
    /// </summary>
    public enum ThumbState
    {
        Neutral,  // Neither thumbs up or down
        Liked,
        Disliked
    }

    /// <summary>
    /// Enumeration to let the analytics know which action was taken
    /// </summary>
    public enum ThumbAction
    {
        /// <summary>
        /// These numbers go out as analytics codes and start at 6, so they must not be renumbered.
        /// Like also covers a change from Disliked straight to Liked.
        /// </summary>
        Like = 6,      // Went from neutral to like. (or disliked to like. 'Recommend')
        Unlike = 7,    // Went from liked to neutral (don't recommend)
        Dislike = 8,   // Went from neutral to dislike
        Undislike = 9  // Went from disliked to neutral
    };

    /// <summary>
    /// Used to add thumbs analytics to the player base details
    /// </summary>
    /// <param name="time">The time the Thums button was pressed</param>
    public delegate void ThumbActionDelegate(IPlayerDetailsBase playerDetails, TimeSpan time, ThumbAction thumbAction);
}
