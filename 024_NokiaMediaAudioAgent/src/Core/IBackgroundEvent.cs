/*
 * An observable message stream that can also be raised directly.
 */
using System;

namespace Nokia.Media.AudioAgent.Core
{
    public interface IBackgroundEvent<TMessage> : IObservable<TMessage>
    {
        void Raise(TMessage message);
    }
}
