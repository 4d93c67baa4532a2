/*
 * Event arguments that carry one OfflineMix, fixed at construction and exposed read-only.
 */
using System;
using GarvaTo.Features.Types.Radio;

namespace GarvaTo.Features.Download
{
    public class OfflineEventArgs : EventArgs
    {
        private readonly OfflineMix _mix;

        public OfflineMix OfflineMix
        {
            get { return _mix; }
        }

        public OfflineEventArgs(OfflineMix mix)
        {
            _mix = mix;
        }
    }
}
