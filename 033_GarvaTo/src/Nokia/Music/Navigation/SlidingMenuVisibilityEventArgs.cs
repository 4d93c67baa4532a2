/*
 * Event data for sliding-menu visibility changes, with a settable toggle flag.
 */
using System;

namespace Nokia.Music.Navigation
{
    public class SlidingMenuVisibilityEventArgs : EventArgs
    {
        public bool TriggeredByToggle { get; set; }
    }
}
