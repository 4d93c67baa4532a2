/*
 * Turns survey inputs into a URL-encoded query string of key=value pairs joined by '&'.
 * ToQueryString clears one reused StringBuilder, then calls Render for each field in a fixed
 * order, with the project id first and the source id last. Render escapes each value and drops the
 * whole pair when the value is null, empty or whitespace. Because the buffer is an instance field,
 * concurrent calls on one instance would write into the same buffer.
 */
using GarvaTo.Features.ClientSpecific;
using System;
using System.Collections.Generic;
using System.Text;

namespace GarvaTo.Features.NPS
{
	internal sealed class NpsQueryBuilder
	{
		private const string KeyPageUrl = "pageurl";
		private const string KeyProjId = "projid";
		private const string KeySourceId = "sourceId";
		private const string KeyReleaseVersion = "release_version";
		private const string KeyRec = "rec";
		private const string KeyText = "fb-text";
		private const string KeyEmail = "fb-email";
		private const string KeyDevice = "device";
		private const string KeyLanguage = "surveyLanguage";
		private const string KeyImei = "imei";
		private const string KeySource = "source";

		private const string KeyGenParam1Name = "genericParameterName";
		private const string KeyGenParam1Value = "genericParameterValue";
		private const string KeyGenParam2Name = "genericParameter2Name";
		private const string KeyGenParam2Value = "genericParameter2Value";

		private readonly StringBuilder _queryBuilder = new StringBuilder();

		public string ToQueryString(INetPromoterScoreSettings netPromoterScoreSettings, IDeviceDetails deviceDetails, ICulture culture, Version version, int rating, string comments, string emailAddress, string userName, KeyValuePair<string, string>? parameter1, KeyValuePair<string, string>? parameter2)
		{
			if (netPromoterScoreSettings == null) throw new ArgumentNullException("netPromoterScoreSettings");
			if (deviceDetails == null) throw new ArgumentNullException("deviceDetails");
			if (culture == null) throw new ArgumentNullException("culture");
			if (version == null) throw new ArgumentNullException("version");

			// Without this, a second call would append to the previous query.
			_queryBuilder.Clear();

			Render(KeyProjId, netPromoterScoreSettings.Id);
			Render(KeyReleaseVersion, version.ToString());
			Render(KeyDevice, deviceDetails.CompleteDeviceName);
			Render(KeyLanguage, culture.Language);
			Render(KeyPageUrl, "xaml");
			// An int never renders blank, so rec is always present; for example, a rating of 0
			// gives "rec=0&".
			Render(KeyRec, rating.ToString());
			Render(KeyText, comments);
			Render(KeyEmail, emailAddress);
			Render(KeyImei, deviceDetails.Imei);

			// Each optional pair writes its name and value under fixed keys, and Render still
			// drops a blank key or value on its own.
			if (parameter1 != null)
			{
				Render(KeyGenParam1Name, parameter1.Value.Key);
				Render(KeyGenParam1Value, parameter1.Value.Value);
			}

			if (parameter2 != null)
			{
				Render(KeyGenParam2Name, parameter2.Value.Key);
				Render(KeyGenParam2Value, parameter2.Value.Value);
			}

			// The last flag suppresses the trailing '&', so this must stay the final Render call.
			Render(KeySourceId, netPromoterScoreSettings.SourceId, true);

			return _queryBuilder.ToString();
		}

		private void Render(string key, string value, bool last = false)
		{
			if (!string.IsNullOrWhiteSpace(value))
			{
				// Escaping keeps '&', '=' and spaces inside values from splitting pairs; for
				// example, "a b&c" becomes "a%20b%26c". Keys are appended unescaped.
				value = Uri.EscapeDataString(value);
				_queryBuilder.Append(key);
				_queryBuilder.Append('=');
				_queryBuilder.Append(value);
				if (!last) _queryBuilder.Append('&');
			}
		}
	}
}
