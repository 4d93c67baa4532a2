using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Nokia.Entertainment.Music.Client.PubSub
{
    /// <summary>
    /// Delivers each published message to every subscriber implementing IHandle&lt;T&gt; for the
    /// message's type (or a base type of it), in subscription order, on the publishing thread.
    /// Subscribers are held weakly: one that was collected is dropped.
    /// </summary>
    public sealed class EventAggregator : IEventAggregator
    {
        private readonly List<WeakReference> _subscribers = new List<WeakReference>();
        private readonly object _lock = new object();

        public void Subscribe(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            lock (_lock)
            {
                if (_subscribers.Any(x => ReferenceEquals(x.Target, instance)))
                {
                    return;
                }

                _subscribers.Add(new WeakReference(instance));
            }
        }

        public void Unsubscribe(object instance)
        {
            lock (_lock)
            {
                _subscribers.RemoveAll(x => x.Target == null || ReferenceEquals(x.Target, instance));
            }
        }

        public void Publish(object message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            List<object> targets;
            lock (_lock)
            {
                _subscribers.RemoveAll(x => x.Target == null);
                targets = _subscribers.Select(x => x.Target).Where(x => x != null).ToList();
            }

            var messageType = message.GetType();
            foreach (var target in targets)
            {
                foreach (var handlerInterface in target.GetType().GetTypeInfo().ImplementedInterfaces)
                {
                    if (!handlerInterface.GetTypeInfo().IsGenericType || handlerInterface.GetGenericTypeDefinition() != typeof(IHandle<>))
                    {
                        continue;
                    }

                    var handledType = handlerInterface.GenericTypeArguments[0];
                    if (handledType.IsAssignableFrom(messageType))
                    {
                        handlerInterface.GetRuntimeMethod("Handle", new[] { handledType }).Invoke(target, new[] { message });
                    }
                }
            }
        }
    }
}
