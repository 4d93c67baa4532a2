using System;

using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// This class will keep track of devices that are found in a round of discovery and
    /// helps figuring out whether a device is disappearing or not
    /// </summary>
    public class DiscoveryTracker : IListTracker
    {
        private int keyAmount;
        private ISmartDispatcher dispatcher;
        public int MinimumSeenIndex { get; private set; }

        protected ILogger Logger { get; private set; }

        public DiscoveryTracker(ILogger inLogger, ISmartDispatcher inDispatcher, 
                                int inKeyAmount)
        {
            // keyAmount is the number of recent rounds kept, and a window below one round would be
            // empty.
            if(inKeyAmount < 1)
            {
                throw new Exception("No keys");
            }

            Logger = inLogger;
            
            dispatcher = inDispatcher;
            keyAmount = inKeyAmount;
        }

        public void UpdateList(int currentIndex)
        {
            // Set on the calling thread before the UI work is queued, so it is already current
            // when UpdateInUIThread runs.
            UpdateMinimumIndex(currentIndex);

            dispatcher.BeginInvoke(() =>
                                    {
                                        UpdateInUIThread();
                                    });
        }

        /// <summary>
        /// Hook for subclasses; the base version does nothing.
        /// </summary>
        protected virtual void UpdateInUIThread()
        {

        }

        private void UpdateMinimumIndex(int currentIndex)
        {
            // Covers the last keyAmount rounds. Index 7 with 3 keys gives 5, covering rounds 5, 6
            // and 7. Index 1 with 3 keys gives -1, clamped to 0.
            MinimumSeenIndex = Math.Max(currentIndex - keyAmount + 1, 0);
        }
    }
}
