/*
 * Creates named background events: each call builds a new BackgroundEvent that shares this
 * factory's serialiser and passes the optional converters and replay flag through unchanged.
 */
using Nokia.Utilities.Serialisation;
using System;
using Newtonsoft.Json.Linq;
namespace Nokia.Media.AudioAgent.Core
{
	public class BackgroundEventsFactory : IBackgroundEventsFactory
	{
		private ISerialiser serialiser;
		public BackgroundEventsFactory(ISerialiser serialiser)
		{
			this.serialiser = serialiser;
		}
		public IBackgroundEvent<TMessage> GetEvent<TMessage>(string name, Func<TMessage, JToken> convertTo = null, Func<JToken, TMessage> convertBack = null, bool replayLastEvent = false)
		{
			// A fresh instance is made on every call, even when the same name is asked for twice.
			BackgroundEvent<TMessage> backgroundEvent = new BackgroundEvent<TMessage>(name, serialiser, convertTo, convertBack, replayLastEvent);
			return backgroundEvent;
		}
	}
}
