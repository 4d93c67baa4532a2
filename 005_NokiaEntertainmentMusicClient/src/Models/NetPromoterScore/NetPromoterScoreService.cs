/*
 * Sends one net promoter score response as an HTTP GET and reports the outcome as a bool rather
 * than throwing. Submit fills an NpsQueryBuilder with the rating, comments, e-mail address and up
 * to two optional key/value parameters. It then asks the builder for a query string, passing the
 * injected settings and device identifiers, and appends it to the settings' base URL. The culture,
 * settings and identifiers are fixed at construction.
 */
namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    using Application;
    using Nokia.Music.Features.Platform;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;

    internal sealed class NetPromoterScoreService : INetPromoterScoreService
    {
        #region Fields

        private readonly ICulture _culture;
        private readonly IDeviceIdentifier _deviceIdentifiers;
        private readonly INetPromoterScoreSettings _netPromoterScoreSettings;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Each dependency is checked before it is stored, so the first null argument, taken in
        /// parameter order, throws an ArgumentNullException that names it.
        /// </summary>
        public NetPromoterScoreService(ICulture culture, INetPromoterScoreSettings netPromoterScoreSettings, IDeviceIdentifier deviceIdentifiers)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            _culture = culture;

            if (netPromoterScoreSettings == null)
            {
                throw new ArgumentNullException("netPromoterScoreSettings");
            }
            _netPromoterScoreSettings = netPromoterScoreSettings;

            if (deviceIdentifiers == null)
            {
                throw new ArgumentNullException("deviceIdentifiers");
            }
            _deviceIdentifiers = deviceIdentifiers;
        }

        #endregion Constructors

        #region Methods

        public async Task<bool> Submit(uint rating, string comments, string emailAddress, KeyValuePair<string, string>? parameter1 = null, KeyValuePair<string, string>? parameter2 = null)
        {
            try
            {
                var queryBuilder = new NpsQueryBuilder(_culture);
                queryBuilder.Rating = rating;
                queryBuilder.Comments = comments;
                queryBuilder.EmailAddress = emailAddress;
                queryBuilder.Parameter1 = parameter1;
                queryBuilder.Parameter2 = parameter2;
                var onlyMandatoryQueryString = queryBuilder.ToQueryString(_netPromoterScoreSettings, _deviceIdentifiers);
                // The query string is appended to BaseUrl after /api.php?, so BaseUrl has to be
                // absolute; otherwise the Uri constructor on the next line throws, and the catch
                // turns that into false.
                var query = string.Format("{0}/api.php?{1}", _netPromoterScoreSettings.BaseUrl, onlyMandatoryQueryString);
                var uri = new Uri(query, UriKind.Absolute);
                var httpClient = new HttpClient();
                var response = await httpClient.GetAsync(uri);
                // A response with any success status counts as submitted, and a null response is
                // also treated as success, while a non-success status returns false.
                return (response == null || response.IsSuccessStatusCode);
            }
            catch (Exception)
            {
                // Any exception from building the query or the URI, or from the request itself, is
                // swallowed here and reported as false.
                return false;
            }
        }

        #endregion Methods
    }
}
