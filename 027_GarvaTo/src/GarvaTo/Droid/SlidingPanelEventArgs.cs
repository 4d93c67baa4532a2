/*
 * Carries a sliding panel's offset and slide state to event handlers; both are set once in the
 * constructor.
 */
using System;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid
{
    class SlidingPanelEventArgs : EventArgs
    {
        public float Offset { get; private set; }
        public SlidingUpPanelLayout.SlideState State { get; private set; }

        public SlidingPanelEventArgs(float offset, SlidingUpPanelLayout.SlideState state)
        {
            Offset = offset;
            State = state;
        }
    }
}
