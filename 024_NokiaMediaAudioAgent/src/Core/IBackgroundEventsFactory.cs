/*
 * Hands out a named event, with optional JToken converters each way and an option to replay the
 * last event.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Media.AudioAgent.Core
{
    public interface IBackgroundEventsFactory
    {
        IBackgroundEvent<TMessage> GetEvent<TMessage>(string name, Func<TMessage, JToken> convertTo = null, Func<JToken, TMessage> convertBack = null, bool replayLastevent = false);
    }
}
