/*
 * Wraps an AsyncCompletedEventArgs and reads UserState, Cancelled and Error straight through to
 * it. Nothing is copied, and a null wrapped argument makes each getter throw. The members are
 * virtual so subclasses can replace them.
 */
using System;
using System.ComponentModel;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class DHAsyncCompletedEventArgs : EventArgs
    {
        private AsyncCompletedEventArgs eventArgs;
        public DHAsyncCompletedEventArgs(AsyncCompletedEventArgs inEventArgs)
        {
            eventArgs = inEventArgs;
        }

        public virtual object UserState
        {
            get
            {
                return eventArgs.UserState;
            }
        }

        public virtual bool Cancelled
        {
            get
            {
                return eventArgs.Cancelled;
            }
        }

        public virtual Exception Error
        {
            get
            {
                return eventArgs.Error;
            }
        }
    }
}
