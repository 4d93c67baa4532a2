/*
 * Player view states, alongside a separate enum of trigger values for mix start, mini player
 * expansion and collapse, and track changes.
 */
namespace GarvaTo.Droid
{
   public enum States
   {
      Empty,
      FullyLoaded,
      TrackChanging,
      MiniPlayerExpanding
   }

   public enum Triggers
   {
      MixStart,
      ExpandMiniPlayer,
      ExpandedMiniPlayer,
      CollapseMiniPlayer,
      ChangeTrackWithoutAnimations,
      ChangeTrack,
      ChangedTrack
   }
}
