// Stand-in for Silverlight's System.Windows.Threading.DispatcherSynchronizationContext (await resumes on the UI queue).
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherSynchronizationContext() : this(Deployment.Current.Dispatcher)
        {
        }

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _dispatcher.BeginInvoke(new Action(() => d(state)));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_dispatcher.CheckAccess())
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _dispatcher.BeginInvoke(new Action(() =>
                {
                    try { d(state); } finally { done.Set(); }
                }));
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => new DispatcherSynchronizationContext(_dispatcher);
    }
}
