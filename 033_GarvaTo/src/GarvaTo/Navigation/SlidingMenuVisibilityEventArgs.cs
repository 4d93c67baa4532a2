using System;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Event arguments for SlidingMenuVisiblity events
    /// </summary>
    public class SlidingMenuVisibilityEventArgs : EventArgs
    {
        /// <summary>
        /// Was the change of visibility triggered by the toggle button
        /// </summary>
        public bool TriggeredByToggle { get; set; }
    }
}
