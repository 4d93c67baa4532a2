/*
 * Track event payload whose inherited task starts null and can be set later by a handler, with
 * flags for direction and restore.
 */
using System;
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Playback
{
    public class TrackEventArgs : TaskEventArgs<IPlaylistItem>
    {
        public bool IsRestoring { get; private set; }
        public bool Previous { get; private set; }
        public Func<bool> AutoPlay { get; set; }

        public TrackEventArgs(bool previous, bool isRestoring = false) : base(null)
        {
            Previous = previous;
            IsRestoring = isRestoring;
            // AutoPlay defaults to a delegate returning true, and handlers may swap it out.
            AutoPlay = () => true;
        }
    }
}
