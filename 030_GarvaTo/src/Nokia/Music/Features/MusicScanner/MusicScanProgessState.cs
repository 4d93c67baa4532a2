namespace Nokia.Music.Features.MusicScanner
{
   /// <summary>
   /// Scan progress states in order, from Not through to Completed.
   /// </summary>
   public enum MusicScanProgessState
   {
      /// <summary>
      /// NOT Busy - Ready to Start
      /// </summary>
      Not,

      /// <summary>
      /// #1 - Music Library is being read for first time
      /// #2 - Another music library read may be taking place and will be resolved shortly
      /// </summary>
      Indeterminate,

      /// <summary>
      /// #1 - Music library has already been read, and scanning is taking place
      ///    - (perhaps following a prompt to user that the seed/mix is changing as a result)
      /// #2 - Scanning the local music library to build a seed/mix
      /// </summary>
      Scanning,

      /// <summary>
      /// #1 - Server is working on resolving seed
      /// #2 - Sending seed to the server
      /// </summary>
      Sending,

      /// <summary>
      /// Scan finished
      /// </summary>
      Completed
   }
}
