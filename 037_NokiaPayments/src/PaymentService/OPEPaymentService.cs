/*
 * Wraps a remote payment API behind IPaymentService. Each public call lazily creates one music API
 * client, builds a request object from device information, settings and the current session, runs
 * it as a custom command, and maps the command's OPEResponse to a ServiceResponse with CallState
 * OK or FAIL. Exceptions thrown while a command executes, and failed currency or country parses,
 * are logged and returned as FAIL instead of thrown. The OPESession holds purchase-session state:
 * StartPaymentSessionAsync saves the server's session id into it, AuthorisePaymentAsync reads it
 * and fails without one, and ClearSession replaces it.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Payments.PaymentService.OPECommands;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.Logging;

namespace Nokia.Payments.PaymentService
{
    public sealed class OPEPaymentService : IPaymentService
    {
        #region Private Members

        /// <summary>
        /// Supplies the IMSI, platform, model, language and country placed into outgoing requests.
        /// </summary>
        private readonly IDeviceInformation _deviceInfo;
        private readonly IPaymentSettings _settings;

        /// <summary>
        /// Used at most once per instance, by InitialiseClient, to build the client cached in
        /// _apiClient.
        /// </summary>
        private readonly IMusicClientFactory _apiClientFactory;
        private IMusicClient _apiClient;

        /// <summary>
        /// Mutable purchase-session state shared by the purchase calls; ClearSession swaps in a new
        /// instance, dropping any saved session id.
        /// </summary>
        private OPESession _session;
        #endregion

        #region CTor

        /// <summary>
        /// No API client is created here; that waits for the first service call.
        /// </summary>
        public OPEPaymentService(IPaymentSettings settings, IDeviceInformation deviceInformation, IMusicClientFactory apiClientFactory)
        {
            _settings = settings;
            _deviceInfo = deviceInformation;
            _apiClientFactory = apiClientFactory;
            _session = new OPESession(deviceInformation);
        }
        #endregion

        #region IPaymentService implementation

        /// <summary>
        /// Obtains information required to perfom content purchases in-app.
        /// </summary>
        /// <returns><see cref="ServiceResponse"/>.</returns>
        public async Task<IServiceResponse<PurchaseInformationResponseType>> 
            StartPaymentSessionAsync()
        {
            // initialise the API if necessary
            InitialiseClient();

            // construct and execute the server API request
            var serviceType = new ServiceType1() { id = _settings.ClientServiceID };
            // Only this request carries the subscriber IMSI; the authorisation request sends
            // device and locale without a subscription.
            var subscription = new SubscriptionType() { imsi = _deviceInfo.Imsi };
            var customerInformation = new CustomerInformationType()
            {
                Subscription = subscription,
                Device = _session.GetDeviceInformation(),
                Locale = _session.GetLocale()
            };
            // The session is requested with false here, while AuthorisePaymentAsync passes true
            // and rejects a null result.
            var purchaseInfoRequest = new PurchaseInformationRequestType()
            {
                Service = serviceType,
                PurchaseSession = _session.GetPurchaseSession(false),
                CustomerInformation = customerInformation
            };
            purchaseInfoRequest.Service = new ServiceType1() { id = _settings.ClientServiceID };
            // The command carries the request and settings; after execution its OPEResponse holds
            // the parsed reply, or null if none was produced.
            var paymentInformationCommand = new PaymentInformationCommand(purchaseInfoRequest, _settings);

            // A transport or parsing exception is logged and reported as FAIL with no payload, so
            // callers never see the exception itself.
            try
            {
                await _apiClient.ExecuteCustomAsync(paymentInformationCommand);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in StartPaymentSessionAsync when executing command: {0}", e);
                return new ServiceResponse<PurchaseInformationResponseType>(CallState.FAIL, null);
            }

            // A null OPEResponse falls through to the bare FAIL at the end of the method.
            if (paymentInformationCommand.OPEResponse != null)
            {
                // check the payment information response type to see if the request completed successfully
                if (paymentInformationCommand.OPEResponse.result == PaymentInformationResponseTypeResult.success)
                {
                    // update the local purchase session id
                    if (paymentInformationCommand.OPEResponse.PurchaseSession.id != null)
                        _session.PurchaseSessionId = paymentInformationCommand.OPEResponse.PurchaseSession.id;
                    // By this point the session id has been saved only if the server returned a
                    // non-null one; otherwise any earlier id stays in _session for
                    // AuthorisePaymentAsync.
                    return new ServiceResponse<PurchaseInformationResponseType>(CallState.OK, paymentInformationCommand.OPEResponse);
                }
                // The server answered but not with success: no payload, only its error title and
                // text for the caller to show.
                return new ServiceResponse<PurchaseInformationResponseType>(CallState.FAIL, null, paymentInformationCommand.OPEResponse.errorTitle, paymentInformationCommand.OPEResponse.errorText);
            }
            return new ServiceResponse<PurchaseInformationResponseType>(CallState.FAIL, null);
        }

        /// <summary>
        /// Makes a purchase authorization request for the product using the specified stored credit card,
        /// within the existing purchase session.
        /// </summary>
        /// <param name="paymentInstriment">The payment instrument; only a <see cref="CreditCard"/> is accepted.</param>
        /// <param name="product">product to purchase</param>
        /// <returns><see cref="ServiceResponse"/>.</returns>
        public async Task<IServiceResponse<PaymentAuthorizationResponseType>>
            AuthorisePaymentAsync(IPaymentInstrument paymentInstriment, IProduct product)
        {
            // initialise the API if necessary
            InitialiseClient();

            // Any instrument that is not a CreditCard, including null, fails here before any
            // request is built or sent.
            var creditCard = paymentInstriment as CreditCard;
            if (creditCard == null)
            {
                return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.FAIL, null);
            }

            // customer information
            var customerInformation = new CustomerInformationType()
            {
                Device = _session.GetDeviceInformation(),
                Locale = _session.GetLocale()
            };
            var service = new ServiceType1() { id = _settings.ClientServiceID };
            var storedInstrument = new StoredInstrumentType() { id = creditCard.Id };
            // Pays with the stored card referenced by its id; each Specified flag is set to true
            // so its paired optional value is marked as present.
            var paymentInstrument = new PaymentInstrumentType()
            {
                method = PaymentMethodType1.Stored,
                userPreferred = true,
                userPreferredSpecified = true,
                deferredDelete = true,
                deferredDeleteSpecified = true,
                StoredInstrument = storedInstrument
            };

            // initialise the purchase authorization request
            var purchaseSession = _session.GetPurchaseSession(true);
            // Without a purchase session there is nothing to authorise against, so nothing is sent
            // and FAIL is returned.
            if (purchaseSession == null)
            {
                Logger.Error(this, "AuthorisePaymentAsync requires an existing purchase session but none found");
                return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.FAIL, null);
            }

            var request = new PurchaseAuthorizationRequestType() 
            { 
                CustomerInformation = customerInformation,
                Service = service, 
                PurchaseSession = purchaseSession,
                PaymentInstrument = paymentInstrument
            };

            // Verification is attached only when a security code was given; otherwise the stored
            // instrument goes without it.
            if (!string.IsNullOrEmpty(creditCard.SecurityCode))
            {
                request.PaymentInstrument.StoredInstrument.Verification = new StoredInstrumentVerificationType() { cardSecurityCode = creditCard.SecurityCode };
            }

            request.Products = new ProductsType();
            try
            {
                // Parsing ignores case, so "usd" and "USD" match the same enum member; a null or
                // unknown code throws, is logged, and yields FAIL before any network call.
                request.Products.currency = (CurrencyCodeType)Enum.Parse(typeof(CurrencyCodeType), product.Currency, true);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in AuthorisePaymentAsync when converting {0} to CurrencyCodeType: {1}", product.Currency, e);
                return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.FAIL, null);
            }
            request.Products.currencySpecified = true;
            // The request always holds exactly one product, the one passed in, with its price cast
            // to decimal.
            request.Products.Product = new ProductType[1];
            request.Products.Product[0] = new ProductType() { id = product.Id, price = (decimal)product.Price, priceSpecified = true, priceIncludesTax = product.IncludesTax, priceIncludesTaxSpecified = true };

            var command = new PaymentAuthorizationCommand(request, _settings);

            try
            {
                await _apiClient.ExecuteCustomAsync(command);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in AuthorisePaymentAsync when executing command: {0}", e);
                return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.FAIL, null);
            }

            // On success the payload is returned through the PurchaseAuthorizationResponse
            // property, not the data argument, which is left null.
            if (command.OPEResponse != null)
            {
                // check the authorization response type to see if the request completed successfully
                if (command.OPEResponse.result == PaymentAuthorizationResponseTypeResult.success)
                    return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.OK, null) { PurchaseAuthorizationResponse = command.OPEResponse };
                else
                {
                    // some error
                    return new ServiceResponse<PaymentAuthorizationResponseType>
                        (CallState.FAIL, command.OPEResponse.errorTitle, command.OPEResponse.errorText);
                }
            }
            // Reached when the command produced no parsed response.
            return new ServiceResponse<PaymentAuthorizationResponseType>(CallState.FAIL, null);
        }

        /// <summary>
        /// Makes an add card request for a credit card.
        /// </summary>
        /// <returns><see cref="ServiceResponse"/>.</returns>
        public async Task<IServiceResponse<AddCardResponseType>> AddCardAsync(CreditCard card)
        {
            // initialise the new API
            InitialiseClient();

            // set up the device
            var device = new CCDeviceType() { 
                devicePlatform = _deviceInfo.Platform, 
                model = _deviceInfo.Model,
                clientVersion = "0.1"
            };
            // Locale starts as an empty placeholder and is replaced once the device country has
            // been parsed.
            var addCardRequest = new AddCardRequestType()
            {
                Device = device,
                Locale = new LocaleType()
            };

            // set up the api request
            CountryCodeType country;
            // For example, a device country of "us" parses, ignoring case, to CountryCodeType.US;
            // an unparseable country returns FAIL without calling the server.
            if (!TryParseCountry(_deviceInfo.Country, out country))
            {
                return new ServiceResponse<AddCardResponseType>(CallState.FAIL, null);
            }

            addCardRequest.Locale = new LocaleType()
            {
                language = _deviceInfo.Language,
                country = country,
                countrySpecified = true
            };
            // Card operations use the credit-card service id, while purchase calls use
            // ClientServiceID.
            addCardRequest.Service = new ServiceType() { id = _settings.CreditCardClientServiceID };
            addCardRequest.Card = card.ToXmlType();
            // A card that cannot be converted to its request form fails locally, before the
            // command is built.
            if (addCardRequest.Card == null)
            {
                return new ServiceResponse<AddCardResponseType>(CallState.FAIL, null);
            }

            // execute the new API
            var addCardCommand = new AddCardCommand(addCardRequest, _settings);
            
            try
            {
                await _apiClient.ExecuteCustomAsync(addCardCommand);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in AddCardAsync when executing command: {0}", e);
                return new ServiceResponse<AddCardResponseType>(CallState.FAIL, null);
            }

            // Unlike the other methods, a non-success reply is returned together with the response
            // object as well as its error title and text.
            if (addCardCommand.OPEResponse != null)
            {
                // check the authorization response type to see if the request process completed successfully
                if (addCardCommand.OPEResponse.result == AddCardResultType.Success)
                    return new ServiceResponse<AddCardResponseType>(CallState.OK, addCardCommand.OPEResponse);
                else
                {
                    // some error
                    return new ServiceResponse<AddCardResponseType>(CallState.FAIL, addCardCommand.OPEResponse, addCardCommand.OPEResponse.errorTitle, addCardCommand.OPEResponse.errorText);
                }
            }
            return new ServiceResponse<AddCardResponseType>(CallState.FAIL, null);
        }

        /// <summary>
        /// Requests the initial card context for an openpay purchase session.
        /// </summary>
        /// <returns><see cref="ServiceResponse"/>.</returns>
        public async Task<IServiceResponse<CardContextResponseType>> InitialiseCardContextAsync()
        {
            // initialise the new API
            InitialiseClient();

            // set up the device
            var device = new CCDeviceType()
            {
                devicePlatform = _deviceInfo.Platform,
                model = _deviceInfo.Model,
                clientVersion = "0.1"
            };
            // Built the same way as the add-card request, without a card: device, parsed locale
            // and credit-card service id.
            var cardContextRequest = new CardContextRequestType()
            {
                Device = device,
                Locale = new LocaleType()
            };

            // set up the api request
            CountryCodeType country;
            if (!TryParseCountry(_deviceInfo.Country, out country))
            {
                return new ServiceResponse<CardContextResponseType>(CallState.FAIL, null);
            }

            cardContextRequest.Locale = new LocaleType()
            {
                language = _deviceInfo.Language,
                country = country,
                countrySpecified = true
            };
            cardContextRequest.Service = new ServiceType() { id = _settings.CreditCardClientServiceID };

            var cardContextCommand = new CardContextCommand(cardContextRequest, _settings);

            try
            {
                await _apiClient.ExecuteCustomAsync(cardContextCommand);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in InitialiseCardContextAsync when executing command: {0}", e);
                return new ServiceResponse<CardContextResponseType>(CallState.FAIL, null);
            }

            // check the request completed successfully
            if (cardContextCommand.StatusCode == System.Net.HttpStatusCode.OK && cardContextCommand.OPEResponse != null &&
                cardContextCommand.OPEResponse.result == CardContextResponseTypeResult.success)
            {
                // Success needs HTTP 200, a parsed response and a success result; any other
                // combination gives FAIL with no payload or error text.
                return new ServiceResponse<CardContextResponseType>(CallState.OK, cardContextCommand.OPEResponse);
            }
            return new ServiceResponse<CardContextResponseType>(CallState.FAIL, null);
        }

        /// <summary>
        /// Replaces only the session state; the cached API client is kept and reused.
        /// </summary>
        public void ClearSession()
        {
            _session = new OPESession(_deviceInfo);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the client on the first call and reuses it afterwards, so the factory is invoked
        /// once per instance.
        /// </summary>
        private void InitialiseClient()
        {
            if (_apiClient == null)
            {
                _apiClient = _apiClientFactory.Create();
            }
        }

        /// <summary>
        /// Case-insensitive parse of a country code; a null or unknown code throws inside
        /// Enum.Parse, which is caught and logged.
        /// </summary>
        private bool TryParseCountry(string countryCode, out CountryCodeType country)
        {
            try
            {
                country = (CountryCodeType)Enum.Parse(typeof(CountryCodeType), countryCode, true);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in TryParseCountry when converting {0} to CountryCodeType: {1}", countryCode, e);
                // The out parameter must be assigned even on failure; callers check the false
                // return and do not use this value.
                country = CountryCodeType.US;
                return false;
            }
        }
        #endregion
    }
}
