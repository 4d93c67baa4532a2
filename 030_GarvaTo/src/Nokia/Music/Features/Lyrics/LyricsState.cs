namespace Nokia.Music.Features.Lyrics
{
   /// <summary>
   /// How much lyric content is available for the track.
   /// </summary>
   public enum LyricsState
   {
      Uninitialised,
      Snippet,
      Available,
      Synced,
      Unavailable,

      // The tablet app's name for no lyrics loaded (appended).
      None = Uninitialised
   }
}
