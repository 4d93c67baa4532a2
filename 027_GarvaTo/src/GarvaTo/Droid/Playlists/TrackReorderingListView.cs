using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Commands;
using GarvaTo.Droid.Views;

namespace GarvaTo.Droid.Playlists
{
    /// <summary>
    /// The tracks of a playlist, which the user may reorder: a track dragged to a new place moves
    /// there one neighbour at a time, and the new order is saved once the drag ends.
    /// </summary>
    public class TrackReorderingListView : MvxListView
    {
        public TrackReorderingListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public IMusicCommand CommitChangeCommand { get; set; }

        /// <summary>
        /// Moves the track at one position to another and saves the new order.
        /// </summary>
        public void MoveTrack(int fromPosition, int toPosition)
        {
            var host = Context as PlaylistDetailsView;
            if (host == null || fromPosition == toPosition || fromPosition < 0 || toPosition < 0 || fromPosition >= Count || toPosition >= Count)
            {
                return;
            }

            int step = toPosition > fromPosition ? 1 : -1;
            for (int position = fromPosition; position != toPosition; position += step)
            {
                host.SwapSongsPosition(position, position + step);
            }

            var command = CommitChangeCommand;
            if (command != null && command.CanExecute())
            {
                command.Execute();
            }
        }
    }
}
