// Stand-in for Cirrious.MvvmCross.Plugins.Messenger.MvxMessengerHub (MvvmCross): the messenger. A weak subscription
// holds its action weakly (the token holds it strongly), so it ends when neither the token nor the subscriber keeps
// the action; a strong one lasts until unsubscribed. Publish delivers to the subscriptions of the message's type, on
// the publishing thread or, for SubscribeOnMainThread, through the UI-thread dispatcher.
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore.Core;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public class MvxMessengerHub : MvxMainThreadDispatchingObject, IMvxMessenger
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, false);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, true);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            Remove(typeof(TMessage), subscriptionToken.Id);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            return Live(typeof(TMessage)).Any();
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            foreach (Subscription subscription in Live(message.GetType()))
            {
                Action<TMessage> action = subscription.Action as Action<TMessage>;
                if (action == null)
                {
                    continue;
                }

                if (subscription.OnMainThread)
                {
                    InvokeOnMainThread(() => action(message));
                }
                else
                {
                    action(message);
                }
            }
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, bool onMainThread)
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException("deliveryAction");
            }

            Guid id = Guid.NewGuid();
            Subscription subscription = new Subscription(deliveryAction, reference == MvxReference.Strong, onMainThread);
            lock (_lock)
            {
                Dictionary<Guid, Subscription> ofType;
                if (!_subscriptions.TryGetValue(typeof(TMessage), out ofType))
                {
                    ofType = new Dictionary<Guid, Subscription>();
                    _subscriptions[typeof(TMessage)] = ofType;
                }

                ofType[id] = subscription;
            }

            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), deliveryAction);
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                Dictionary<Guid, Subscription> ofType;
                if (_subscriptions.TryGetValue(messageType, out ofType))
                {
                    ofType.Remove(id);
                }
            }
        }

        private List<Subscription> Live(Type messageType)
        {
            lock (_lock)
            {
                Dictionary<Guid, Subscription> ofType;
                if (!_subscriptions.TryGetValue(messageType, out ofType))
                {
                    return new List<Subscription>();
                }

                foreach (Guid dead in ofType.Where(p => !p.Value.IsAlive).Select(p => p.Key).ToList())
                {
                    ofType.Remove(dead);
                }

                return ofType.Values.ToList();
            }
        }

        private sealed class Subscription
        {
            private readonly Delegate _strong;
            private readonly WeakReference<Delegate> _weak;

            public Subscription(Delegate action, bool strong, bool onMainThread)
            {
                if (strong)
                {
                    _strong = action;
                }
                else
                {
                    _weak = new WeakReference<Delegate>(action);
                }

                OnMainThread = onMainThread;
            }

            public bool OnMainThread { get; private set; }

            public Delegate Action
            {
                get
                {
                    Delegate action;
                    return _strong ?? (_weak.TryGetTarget(out action) ? action : null);
                }
            }

            public bool IsAlive
            {
                get { return Action != null; }
            }
        }
    }
}
