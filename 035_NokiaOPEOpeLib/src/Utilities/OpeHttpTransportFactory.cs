/*
 * Hands out a lazily created shared factory whose GetHttpTransport builds a new OpeHttpTransport
 * on each call; callers attach to ResponseComplete before calling Execute, since completion goes
 * only to handlers present when it is raised.
 */
using System;
using System.Collections.Generic;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class OpeHttpTransportFactory : IHttpTransportFactory
	{
		#region Constructors

		private OpeHttpTransportFactory() {}

		#endregion

		#region Public functions

		public static IHttpTransportFactory GetInstance()
		{
			if (httpTransportFactory == null)
			{
				httpTransportFactory = new OpeHttpTransportFactory();
			}

			return httpTransportFactory;
		}

		public HttpTransport GetHttpTransport(Uri requestUri, string method, string authHeader, KeyValuePair<string, string>[] postValues)
		{
			return new OpeHttpTransport(requestUri, method, authHeader, postValues);
		}
		#endregion

		#region Private members

		private static IHttpTransportFactory httpTransportFactory;

		#endregion
	}
}
