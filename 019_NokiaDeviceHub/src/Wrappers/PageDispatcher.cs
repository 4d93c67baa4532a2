/*
 * Forwards dispatcher calls to the wrapped Dispatcher, so code can use IDispatcher instead of
 * depending on the platform type directly. BeginInvoke queues work for the dispatcher's thread and
 * returns without waiting. CheckAccess tells whether the calling thread is that thread.
 */
using System;
using System.Windows.Threading;

namespace Nokia.DeviceHub.Wrappers
{
    public class PageDispatcher : IDispatcher
    {
        private Dispatcher dispatcher;

        public PageDispatcher(Dispatcher d)
        {
            dispatcher = d;
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            return dispatcher.BeginInvoke(a);
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            return dispatcher.BeginInvoke(d, args);
        }

        public bool CheckAccess()
        {
            return dispatcher.CheckAccess();
        }
    }
}
