/*
 * Holds the fields of a token endpoint reply under their wire names, all as strings, including
 * expires_in. The setters are public and the getters internal, so only code in this assembly can
 * read the values.
 */
using System.Security.Cryptography;
using Windows.Storage.Streams;

using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	class OAuth20TokenCreationResponse
	{
		public string access_token { internal get; set; }

		public string token_type { internal get; set; }

		public string expires_in { internal get; set; }

		public string refresh_token { internal get; set; }

		public string tosAccepted { internal get; set; }

		public string ppAccepted { internal get; set; }

		public string ssTosAccepted { internal get; set; }
	}
}
