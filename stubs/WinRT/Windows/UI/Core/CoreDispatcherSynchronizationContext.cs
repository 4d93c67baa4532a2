// Stand-in for the Windows Runtime UI thread's SynchronizationContext: posts continuations to the
// CoreDispatcher's queue.
using System.Threading;

namespace Windows.UI.Core
{
    internal sealed class CoreDispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly CoreDispatcher dispatcher;

        public CoreDispatcherSynchronizationContext(CoreDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            this.dispatcher.Enqueue(CoreDispatcherPriority.Normal, () => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            this.dispatcher.Invoke(() =>
            {
                d(state);
                return true;
            });
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
