namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Event arguments used on events from IMyMusicPopulationLock
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Agreed with Pat")]
    internal sealed class MyMusicPopulationLockArgs : EventArgs
    {
        /// <summary>
        /// Prevents a default instance of the MyMusicPopulationLockArgs class from being created.
        /// </summary>
        private MyMusicPopulationLockArgs()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this lock is locked
        /// </summary>
        public bool IsLocked
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether changes were made
        /// </summary>
        public bool WasChanged
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes arguments for New Lock Event
        /// </summary>
        /// <param name="assumeChanges">True if it should be assumed changes.</param>
        /// <returns>Lock arguments</returns>
        public static MyMusicPopulationLockArgs Begin(bool assumeChanges)
        {
            // Begin's WasChanged is true only when changes are assumed up front, as on a
            // first-ever scan.
            return new MyMusicPopulationLockArgs
            {
                IsLocked = true,
                WasChanged = assumeChanges ? true : false
            };
        }

        /// <summary>
        /// Initializes arguments for Release Lock Event
        /// </summary>
        /// <param name="wasChanged">True if it was changed</param>
        /// <returns>Lock arguments</returns>
        public static MyMusicPopulationLockArgs End(bool wasChanged)
        {
            // End carries the final changed state for the whole operation, with IsLocked false.
            return new MyMusicPopulationLockArgs
            {
                IsLocked = false,
                WasChanged = wasChanged ? true : false
            };
        }

        /// <summary>
        /// Initializes arguments for Changing the lock Event
        /// </summary>
        /// <returns>Lock arguments</returns>
        public static MyMusicPopulationLockArgs Changing()
        {
            // A Changing event is raised only by an operation already in progress, so IsLocked is
            // always true here.
            return new MyMusicPopulationLockArgs
            {
                IsLocked = true, // Changes only occur database populating happens.
                WasChanged = true
            };
        }
    }
}
