/*
 * A Queue whose own Enqueue, under a private lock, drops the oldest item once Count exceeds the
 * size given at construction.
 */
using System.Collections.Generic;

namespace GarvaTo.Features.Utilities.Collections
{
    public class FixedSizedQueue<T> : Queue<T>
    {
        private readonly int _maxQueueSize;

        private readonly object _syncRoot = new object();

        public FixedSizedQueue(int maxQueueSize)
        {
            this._maxQueueSize = maxQueueSize;
        }

        public void Enqueue(T item)
        {
            lock (_syncRoot)
            {
                base.Enqueue(item);

                // Example with size 2 holding [A,B]: enqueuing C makes three items, so A is
                // dequeued.
                if (base.Count > this._maxQueueSize)
                {
                    base.Dequeue();
                }
            }
        }
    }
}
