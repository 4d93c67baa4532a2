namespace Nokia.Music.Client.Droid
{
    using System;
    using Nokia.Music.Client.Droid.UIControls;

    /// <summary>
    /// Event args that accompanies the sliding panel events.
    /// </summary>
    class SlidingPanelEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the sliding panel offset.
        /// </summary>
        public float Offset
        {
            get;
            // Private setter keeps the offset read-only for event handlers.
            private set;
        }

        /// <summary>
        /// Gets the state of the sliding panel.
        /// </summary>
        public SlidingUpPanelLayout.SlideState State
        {
            get;
            // Private setter keeps the state read-only for event handlers.
            private set;
        }

        /// <summary>
        /// Both values are fixed at construction, so handlers see one consistent snapshot of offset
        /// and state.
        /// </summary>
        public SlidingPanelEventArgs(float offset, SlidingUpPanelLayout.SlideState state)
        {
            Offset = offset;
            State = state;
        }
    }
}
