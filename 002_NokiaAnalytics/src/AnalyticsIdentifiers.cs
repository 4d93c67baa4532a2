using System;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Communication;
using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics
{
	/// <summary>
	/// Contains access to identifiers, allowing an application to generate identifiers or 
	/// to retrieve the identifiers used by Analytics internally
	/// </summary>
	public class AnalyticsIdentifiers
	{
		/// <summary>
		/// Together with the minimum, this bounds accepted lengths to even values 16, 18, ... 32,
		/// giving nine valid lengths.
		/// </summary>
		private const int MAX_IDENTIFIER_LEN = 32;
		private const int MIN_IDENTIFIER_LEN = 16;

		readonly ClientData clientData;

		internal AnalyticsIdentifiers(ClientData client)
		{
			clientData = client;
		}

		/// <summary>
		/// The regenerable identifier. This is a research identifer and only
		/// available when the device has consented to research data sharing.
		/// 
		/// Note that this value will regenerate if the application is reinstalled.
		/// </summary>
		public string RegenerableId
		{
			get
			{
				// The envelope is read under the client lock so it is not swapped or edited during
				// the lookup.
				lock (clientData.Lock)
				{
					var idsValue = string.Empty;
					var jsonIdentifier = clientData.EventContainer.Json.Envelope.GetIdentifier("aac.identifier.app.anon");
					// When no such identifier is in the envelope, the result is an empty string,
					// never null.
					if (jsonIdentifier != null)
					{
						idsValue = jsonIdentifier.Value;
					}
					return idsValue;
				}
			}
		}

		/// <summary>
		/// Session identifier. This is an id that reflects or matches the
		/// current app session. The session references a period of continuous
		/// use of the app, and allows app developers to differentiate
		/// between continous sessions or a sesion startup/shutdown. The session 
		/// timeout is set in the developer portal.
		/// </summary>
		public string SessionIdentifier
		{
			get
			{
				lock (clientData.Lock)
				{
					return clientData.Session.Id;
				}
			}
		}

		/// <summary>
		/// Function to generate an uppercase hexadecimal (base 16) identifier of a given
		/// length.
		/// </summary>
		/// 
		/// <remarks>
		/// The generated identifier is unique for a particular application/process since the 
		/// first 16 characters en masse are sufficient to guarantee uniqueness.
		/// 
		/// You can use the resulting identifiers to generate your own random values, and can 
		/// use them to populate <see cref="Session.Id"/> or as an appropriate value for 
		/// <see cref="Analytics.Record(string,string)"/>.
		/// </remarks>
		/// 
		/// <param name="length">The number of characters to output</param>
		/// 
		/// <returns>A hexadecimal string of <c>length</c> characters</returns> 
		/// 
		public static string GenerateIdentifier(int length = 16)
		{
			// A negative odd length gives a remainder of -1, so it passes this check; the minimum
			// check below still rejects it.
			if ((length % 2) == 1)
			{
				// odd numbers missing a character
				throw new ArgumentException("Cannot be an odd number", "length");
			}

			// Checks run in order odd, minimum, maximum, so 15 reports the odd-length error, not
			// the minimum error.
			if (length < MIN_IDENTIFIER_LEN)
			{
				throw new ArgumentException(String.Format("Requested length ({0}) less than minimum {1}", length, MIN_IDENTIFIER_LEN), "length");
			}
			
			if (length > MAX_IDENTIFIER_LEN)
			{
				throw new ArgumentException(String.Format("Requested length ({0}) greater than maximum {1}", length, MAX_IDENTIFIER_LEN), "length");
			}
			
			// All three checks throw ArgumentException naming "length" before any random data is
			// produced.
			return PlatformCryptography.GenerateRandomIdentifier(length);
		}
	}
}
