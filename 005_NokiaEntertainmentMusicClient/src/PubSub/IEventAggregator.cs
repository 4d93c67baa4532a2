/*
 * Publish-subscribe contract that takes any object as a subscriber or message, plus a typed
 * IHandle<TMessage> handler interface.
 */
namespace Nokia.Entertainment.Music.Client.PubSub
{
    public interface IEventAggregator
    {
        void Subscribe(object instance);

        void Unsubscribe(object instance);

        void Publish(object message);
    }

    internal interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }
}
