using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Nokia.Analytics.Internal.Common
{
    /// <summary>
    /// Queues posted callbacks and runs them one at a time on whichever thread calls Run. It stops
    /// once a completion action posted through PostOperationCompleted has run.
    /// </summary>
    class AsyncContext : SynchronizationContext
    {
        private readonly Queue<Action> actionQueue;
        private readonly object actionQueueLock;
        private readonly AutoResetEvent actionQueueEvent;

        private volatile bool isCompleted;

        public AsyncContext()
        {
            this.actionQueue = new Queue<Action>();
            this.actionQueueLock = new object();
            this.actionQueueEvent = new AutoResetEvent(false);
            this.isCompleted = false;
        }

        ~AsyncContext()
        {
        }

        public void PostOperationCompleted()
        {
            // Completion is posted rather than set directly, so any callbacks already queued ahead
            // of it run first.
            this.Post((_) => this.OperationCompleted(), null);
        }

        public void Run()
        {
            try
            {
                while (!this.isCompleted)
                {
                    Action action = null;

                    // Wait until there is at least 1 action available
                    this.actionQueueEvent.WaitOne();

                    // Try to retrieve a single action from the queue if there is one available
                    lock (this.actionQueueLock)
                    {
                        if (this.actionQueue.Count > 0)
                        {
                            action = this.actionQueue.Dequeue();
                        }

                        if (this.actionQueue.Count > 0)
                        {
                            this.actionQueueEvent.Set();
                        }

                    }  // lock (this.actionQueue)

                    // Invoke the action if one was retrieved
                    if (action != null)
                    {
                        action();
                    }
                }  // while (!this.isCompleted)
            }
            catch (InvalidOperationException)
            {
                // The method used to wait for an available action threw. It is not possible to
                // wait on the actionQueueEvent object because it has been disposed. This means
                // that the Completed() method is trying to free this object.
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // The callback and its state become one Action, so the queue only ever holds
            // parameterless work.
            this.Queue(() => d(state));
            // Enqueue happens before Set, so the wake-up this Post causes finds its action already
            // queued.
            this.actionQueueEvent.Set();
        }

        private void Queue(Action action)
        {
            try
            {
                lock (this.actionQueueLock)
                {
                    actionQueue.Enqueue(action);
                }
            }
            catch (InvalidOperationException)
            {
                // The action queue is disposed, ignore the action
            }
        }

        private void OperationCompleted()
        {
            // Run reads this only after the current action returns, so the loop ends before it
            // waits again.
            this.isCompleted = true;
        }

    }  // class AsyncContext

}  // namespace Nokia.Analytics.Internal.Common
