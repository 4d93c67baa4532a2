/*
 * Builds the feedback-survey request address from the survey settings, device, culture, app
 * version, rating, free text and up to two optional name/value pairs. The constructor checks and
 * stores these inputs. Each read of FullRequestUri hands them to an NpsQueryBuilder and joins the
 * resulting query string to the settings' base URL.
 */
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Commands.Custom;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Nokia.Music;

namespace GarvaTo.Features.NPS
{
	public class NpsCommand : ExternalRequestBase
	{
		private readonly INetPromoterScoreSettings _netPromoterScoreSettings;
		private readonly IDeviceDetails _deviceDetails;
		private readonly ICulture _culture;
		private readonly Version _version;
		private readonly int _rating;
		private readonly string _comments;
		private readonly string _emailAddress;
		private readonly string _userName;
		private readonly KeyValuePair<string, string>? _parameter1;
		private readonly KeyValuePair<string, string>? _parameter2;

		private readonly NpsQueryBuilder _queryBuilder;

		public NpsCommand(INetPromoterScoreSettings netPromoterScoreSettings, IDeviceDetails deviceDetails, ICulture culture, Version version, int rating, string comments, string emailAddress, string userName, KeyValuePair<string, string>? parameter1, KeyValuePair<string, string>? parameter2)
		{
			// Only the references the query builder dereferences are checked. The strings and the
			// optional pairs may be null or blank, in which case their keys are left out of the
			// query.
			if (netPromoterScoreSettings == null) throw new ArgumentNullException("netPromoterScoreSettings");
			if (deviceDetails == null) throw new ArgumentNullException("deviceDetails");
			if (culture == null) throw new ArgumentNullException("culture");
			if (version == null) throw new ArgumentNullException("version");

			_queryBuilder = new NpsQueryBuilder();

			_netPromoterScoreSettings = netPromoterScoreSettings;
			_deviceDetails = deviceDetails;
			_culture = culture;
			_version = version;
			_rating = rating;
			_comments = comments;
			_emailAddress = emailAddress;
			_userName = userName;
			_parameter1 = parameter1;
			_parameter2 = parameter2;
		}

		public override Uri FullRequestUri
		{
			get
			{
				// The URI is rebuilt from the stored fields on every read, and the builder clears
				// its buffer first, so repeated reads give equal URIs.
				var query = _queryBuilder.ToQueryString(_netPromoterScoreSettings, _deviceDetails, _culture, _version, _rating, _comments, _emailAddress, _userName, _parameter1, _parameter2);
				var requestUri = string.Format("{0}/api.php?{1}", _netPromoterScoreSettings.BaseUrl, query);
				// UriKind.Absolute makes this throw UriFormatException when BaseUrl does not form
				// an absolute URI.
				return new Uri(requestUri, UriKind.Absolute);
			}
		}

		protected override void HandleResponse(Response<string> response)
		{
		}
	}
}
