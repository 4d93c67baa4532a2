/*
 * Sends payment-service requests and reports their answers through events. Each public request
 * method builds an HTTP transport with a request-specific builder that shares SessionData,
 * attaches a completion handler and starts the request. Each completion handler parses the reply
 * with ResponseParser, copies selected results into SessionData, clears the outstanding-request
 * marker and raises the matching event. Events are queued on the UI dispatcher, so subscribers run
 * later on that thread rather than on the transport's callback thread. Any exception while
 * preparing or parsing is logged and reported as a null response with ServerError status.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestBuilders;
using Nokia.OPE.OpeLib.RequestInfo;
using Nokia.OPE.OpeLib.Sso;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib
{
    /// <summary>
    /// One instance owns one SessionData, so every builder created here sees what earlier
    /// completion handlers stored, such as stored instruments, card context, purchase session and
    /// payment methods.
    /// </summary>
    public class Ope : IOpe
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by all instances through the
        /// static HttpTransportFactory property; no other member of this class reads it.
        /// </summary>
        private static readonly IHttpTransportFactory FactoryInstance = OpeHttpTransportFactory.GetInstance();

        /// <summary>
        /// Kinds of requests sent and not yet answered. A kind is added just before Execute and
        /// removed in its completion handler after parsing, so while it is present another call of
        /// that kind returns false. PaymentStatus is never added, and the list holds at most one
        /// entry per kind.
        /// </summary>
        private readonly List<RequestType> requestsMade = new List<RequestType>();
        // Sometimes requests takes different times to complete. 
        // Use this variable to throw the responses away when processId is not matching. 
        private string lastProcessIdRequestCardContext = default(string);
        /// <summary>
        /// Written by both RequestPurchaseInformation and RequestPaymentStatus, and checked by both
        /// of their handlers. For example, if a purchase information request is sent and then a
        /// payment status request, the purchase information reply no longer matches and is
        /// discarded.
        /// </summary>
        private string lastProcessIdRequestPurchaseInformation = default(string);

        /// <summary>
        /// The SSO integration is fetched from the factory once, here. SessionData can later be
        /// replaced through its public setter, and requests built after that use the new object.
        /// </summary>
        public Ope(ISsoIntegrationFactory ssoIntegrationFactory, IOpeSettings opeSettings)
        {
            SessionData = new SessionData
            {
                SsoIntegration = ssoIntegrationFactory.GetSsoIntegration(),
                OpeSettings = opeSettings,
            };
       }

        /// <summary>
        /// Each event receives the parsed response, or null when parsing failed or threw, together
        /// with the status, and always arrives through the UI dispatcher.
        /// </summary>
        public event OpeResponseHandler<AddCardResponse> AddCardResponse;
        public event OpeResponseHandler<PurchaseAuthorizationResponse> AuthorizePurchaseResponse;
        public event OpeResponseHandler<CardContextResponse> CardContextResponse;
        public event OpeResponseHandler<DeleteStoredInstrumentResponse> DeleteStoredInstrumentResponse;
        public event OpeResponseHandler<PaymentStatusResponse> PaymentStatusResponse;
        public event OpeResponseHandler<PurchaseInformationResponse> PurchaseInformationResponse;
        public event OpeResponseHandler<PurchaseResponse> PurchaseResponse;

        public static IHttpTransportFactory HttpTransportFactory
        {
            get { return FactoryInstance; }
        }

        /// <summary>
        /// Completion handlers read this property when the reply arrives, so replacing it while a
        /// request is in flight sends that reply's data into the new object.
        /// </summary>
        public SessionData SessionData
        {
            get;
            set;
        }

        /// <summary>
        /// Returns false only when an AddCard is already outstanding. Otherwise it returns true,
        /// even when building or starting the request threw; in that case the result arrives as an
        /// AddCardResponse event with a null response and ServerError.
        /// </summary>
        public bool AddCard(AddCardRequestParams addCardReqParams)
        {
            if (requestsMade.Contains(RequestType.AddCard))
            {
                return false;
            }

            try
            {
                RequestBuilder requestBuilder = new AddCardRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(addCardReqParams);

                requestsMade.Add(RequestType.AddCard);
                // The handler is attached before Execute, so a completion raised from inside
                // Execute is still seen.
                httpConnection.ResponseComplete +=AddCardResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("AddCard: " + e, "OpeLib/OpeNoa-> ");
                OnAddCardResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// Uses the same guard and return rules as AddCard. The stored-instrument list in
        /// SessionData is replaced by DeleteCardResponseComplete, not here.
        /// </summary>
        public bool DeleteStoredInstrument(DeleteCardRequestParams deleteCardReqParams)
        {
            if (requestsMade.Contains(RequestType.DeleteCard))
            {
                return false;
            }

            try
            {
                RequestBuilder requestBuilder = new DeleteCardRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(deleteCardReqParams);

                requestsMade.Add(RequestType.DeleteCard);
                httpConnection.ResponseComplete +=DeleteCardResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("DeleteCard: " + e, "OpeLib/OpeNoa-> ");
                OnDeleteStoredInstrumentResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// Authorization and Purchase have separate markers, so one of each can be outstanding at
        /// the same time.
        /// </summary>
        public bool RequestAuthorizePurchase(PurchaseAuthorizationRequestParams authReqParams)
        {
            if (requestsMade.Contains(RequestType.PurchaseAuthorization))
            {
                return false;
            }

            try
            {
                RequestBuilder requestBuilder = new PurchaseAuthorizationRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(authReqParams);

                requestsMade.Add(RequestType.PurchaseAuthorization);
                httpConnection.ResponseComplete +=RequestAuthorizePurchaseResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestAuthorizePurchase: " + e, "OpeLib/OpeNoa-> ");
                OnAuthorizePurchaseResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// Only one card context request can be outstanding, and its transport's ProcessId is
        /// remembered so that its handler can reject any completion from another transport.
        /// </summary>
        public bool RequestCardContext(CardContextRequestParams cardContextReqParams)
        {
            if (requestsMade.Contains(RequestType.CardContext))
            {
                return false;
            }

            try
            {
                RequestBuilder requestBuilder = new CardContextRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(cardContextReqParams);

                // Recorded before Execute, so the value is already in place when any completion is
                // checked against it.
                lastProcessIdRequestCardContext = httpConnection.ProcessId;
                requestsMade.Add(RequestType.CardContext);
                httpConnection.ResponseComplete += RequestCardContextResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestCardContext: " + e, "OpeLib/OpeNoa-> ");
                OnCardContextResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// Unlike the other request methods, this one has no outstanding-request check and always
        /// returns true, so several can run at once. Only the reply whose ProcessId matches the
        /// latest one recorded in lastProcessIdRequestPurchaseInformation is delivered.
        /// </summary>
        public bool RequestPaymentStatus(PaymentStatusRequestParams paymentStatusRequestParams)
        {
            try
            {
                Logger.GetInstance().AddEntry("Requesting Payment Status", "OpeLib/OpeNoa-> ");
                RequestBuilder requestBuilder = new PaymentStatusRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(paymentStatusRequestParams);

                lastProcessIdRequestPurchaseInformation = httpConnection.ProcessId;
                httpConnection.ResponseComplete += RequestPaymentStatusResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPaymentStatus: " + e, "OpeLib/OpeNoa-> ");
                OnPaymentStatusResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// Uses the same guard as AddCard. No ProcessId is recorded, so every Purchase completion
        /// is delivered.
        /// </summary>
        public bool RequestPurchase(PurchaseRequestParams purchaseReqParams)
        {
            if (requestsMade.Contains(RequestType.Purchase))
            {
                return false;
            }

            try
            {
                RequestBuilder requestBuilder = new PurchaseRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(purchaseReqParams);

                requestsMade.Add(RequestType.Purchase);
                httpConnection.ResponseComplete += RequestPurchaseResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPurchase: " + e, "OpeLib/OpeNoa-> ");
                OnPurchaseResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        public bool RequestPurchaseInformation(PurchaseInformationRequestParams infoReqParams)
        {
            if (requestsMade.Contains(RequestType.PurchaseInformation))
            {
                return false;
            }

            try
            {
                Logger.GetInstance().AddEntry("Requesting Purchase Information", "OpeLib/OpeNoa-> ");
                RequestBuilder requestBuilder = new PurchaseInformationRequestBuilder(this.SessionData);
                HttpTransport httpConnection = requestBuilder.PrepareRequest(infoReqParams);

                // Overwrites the same field that RequestPaymentStatus sets, so whichever of the
                // two was sent last decides which reply is accepted.
                lastProcessIdRequestPurchaseInformation = httpConnection.ProcessId;
                requestsMade.Add(RequestType.PurchaseInformation);
                httpConnection.ResponseComplete += RequestPurchaseInformationResponseComplete;
                httpConnection.Execute();
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPurchaseInformation: " + e, "OpeLib/OpeNoa-> ");
                OnPurchaseInformationResponse(null, ResponseStatus.ServerError);
            }

            return true;
        }

        /// <summary>
        /// The delegate is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot leave a null delegate to invoke. BeginInvoke only queues the call
        /// and returns at once. The other On methods below follow the same pattern.
        /// </summary>
        protected virtual void OnAddCardResponse(AddCardResponse response, ResponseStatus status)
        {
            var handler = this.AddCardResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnAuthorizePurchaseResponse(PurchaseAuthorizationResponse response, ResponseStatus status)
        {
            var handler = this.AuthorizePurchaseResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnCardContextResponse(CardContextResponse response, ResponseStatus status)
        {
            var handler = this.CardContextResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnDeleteStoredInstrumentResponse(DeleteStoredInstrumentResponse response, ResponseStatus status)
        {
            var handler = this.DeleteStoredInstrumentResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnPaymentStatusResponse(PaymentStatusResponse response, ResponseStatus status)
        {
            var handler = this.PaymentStatusResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnPurchaseInformationResponse(PurchaseInformationResponse response, ResponseStatus status)
        {
            var handler = this.PurchaseInformationResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        protected virtual void OnPurchaseResponse(PurchaseResponse response, ResponseStatus status)
        {
            var handler = this.PurchaseResponse;
            if (null != handler)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(response, status));
            }
        }

        /// <summary>
        /// Runs when the transport completes. ResponseParser receives both the body and the
        /// transport error and sets the status, and the as cast yields null if it returns another
        /// type. The marker is removed before the event is queued, so by the time subscribers run a
        /// new AddCard is accepted.
        /// </summary>
        private void AddCardResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            try
            {
                ResponseStatus status;
                var addCardResponse = ResponseParser.ParseResponse(response, error, typeof(AddCardResponse), RequestType.AddCard, out status) as AddCardResponse;

                requestsMade.Remove(RequestType.AddCard);
                OnAddCardResponse(addCardResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("AddCard_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnAddCardResponse(null, ResponseStatus.ServerError);
            }
        }

        private void DeleteCardResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            try
            {
                ResponseStatus status;
                var deleteStoredInstrument = ResponseParser.ParseResponse(response, error, typeof(DeleteStoredInstrumentResponse), RequestType.DeleteCard, out status) as DeleteStoredInstrumentResponse;
                // Stored instruments are replaced only when the reply parsed and the status is OK.
                // On any other status SessionData keeps its previous list, while the event still
                // carries whatever was parsed.
                if (deleteStoredInstrument != null && status == ResponseStatus.OK)
                {
                    SessionData.StoredInstruments = deleteStoredInstrument.StoredInstruments;
                }

                requestsMade.Remove(RequestType.DeleteCard);
                OnDeleteStoredInstrumentResponse(deleteStoredInstrument, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("DeleteStoredInstrument_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnDeleteStoredInstrumentResponse(null, ResponseStatus.ServerError);
            }
        }

        /// <summary>
        /// The authorization result is only forwarded; SessionData is not changed.
        /// </summary>
        private void RequestAuthorizePurchaseResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            try
            {
                ResponseStatus status;
                var purchaseAuthResponse = ResponseParser.ParseResponse(response, error, typeof(PurchaseAuthorizationResponse), RequestType.PurchaseAuthorization, out status) as PurchaseAuthorizationResponse;

                requestsMade.Remove(RequestType.PurchaseAuthorization);
                OnAuthorizePurchaseResponse(purchaseAuthResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestAuthorizePurchase_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnAuthorizePurchaseResponse(null, ResponseStatus.ServerError);
            }
        }

        private void RequestCardContextResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            // A reply from a transport other than the last one recorded returns here without
            // parsing and raises no event.
            if (sender.ProcessId != this.lastProcessIdRequestCardContext)
            {
                return;
            }

            try
            {
                ResponseStatus status;
                var cardResponse = ResponseParser.ParseResponse(response, error, typeof(CardContextResponse), RequestType.CardContext, out status) as CardContextResponse;

                // Unlike the delete handler, this stores the card context whenever parsing
                // produced an object, whatever the status.
                if (cardResponse != null)
                {
                    SessionData.CardContextResponse = cardResponse;
                }

                requestsMade.Remove(RequestType.CardContext);
                OnCardContextResponse(cardResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestCardContext_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnCardContextResponse(null, ResponseStatus.ServerError);
            }
        }

        private void RequestPaymentStatusResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            // Compared against the field that purchase information requests also write, so a
            // purchase information request sent later makes this reply be ignored.
            if (sender.ProcessId != this.lastProcessIdRequestPurchaseInformation)
            {
                return;
            }

            try
            {
                ResponseStatus status;
                var paymentStatusResponse = ResponseParser.ParseResponse(response, error, typeof(PaymentStatusResponse), RequestType.PaymentStatus, out status) as PaymentStatusResponse;

                if (paymentStatusResponse != null)
                {
                    Logger.GetInstance().AddEntry(string.Format("Payment Status Response status: {0} and result: {1}", status, response != null ? paymentStatusResponse.Result.ToString() : null), "OpeLib/OpeNoa-> ");
                    // The purchase session is replaced only when the status is OK and the reply
                    // carries a session with a non-null Id; otherwise the previous session is
                    // kept. No marker is removed afterwards because RequestPaymentStatus adds
                    // none.
                    if (status == ResponseStatus.OK && paymentStatusResponse.PurchaseSession != null && paymentStatusResponse.PurchaseSession.Id != null)
                    {
                        SessionData.PurchaseSession = paymentStatusResponse.PurchaseSession;
                    }
                }

                OnPaymentStatusResponse(paymentStatusResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPaymentStatus_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnPaymentStatusResponse(null, ResponseStatus.ServerError);
            }
        }

        private void RequestPurchaseInformationResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            if (sender.ProcessId != this.lastProcessIdRequestPurchaseInformation)
            {
                return;
            }

            try
            {
                ResponseStatus status;
                var infoResponse = ResponseParser.ParseResponse(response, error, typeof(PurchaseInformationResponse), RequestType.PurchaseInformation, out status) as PurchaseInformationResponse;
               
                if (infoResponse != null)
                {
                    Logger.GetInstance().AddEntry(string.Format("Purchase Information Response status: {0} and result: {1}", status, response != null ? infoResponse.Result.ToString() : null), "OpeLib/OpeNoa-> ");
                    // On OK, stored instruments and payment methods are overwritten with the
                    // reply's values even if those are null. The purchase session is kept unless
                    // the reply has one with an Id.
                    if (status == ResponseStatus.OK)
                    {
                        if (infoResponse.PurchaseSession != null && infoResponse.PurchaseSession.Id != null)
                        {
                            SessionData.PurchaseSession = infoResponse.PurchaseSession;
                        }

                        SessionData.StoredInstruments = infoResponse.StoredInstruments;
                        SessionData.PaymentMethods = infoResponse.PaymentMethodInformations;
                    }
                }

                requestsMade.Remove(RequestType.PurchaseInformation);
                OnPurchaseInformationResponse(infoResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPurchaseInformation_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnPurchaseInformationResponse(null, ResponseStatus.ServerError);
            }
        }

        /// <summary>
        /// The purchase result is forwarded without touching SessionData, and the Purchase marker
        /// is cleared so another purchase can be requested.
        /// </summary>
        private void RequestPurchaseResponseComplete(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult)
        {
            try
            {
                ResponseStatus status;
                var purchaseResponse = ResponseParser.ParseResponse(response, error, typeof(PurchaseResponse), RequestType.Purchase, out status) as PurchaseResponse;

                requestsMade.Remove(RequestType.Purchase);
                OnPurchaseResponse(purchaseResponse, status);
            }
            catch (Exception e)
            {
                Logger.GetInstance().AddEntry("RequestPurchase_ResponseComplete: " + e, "OpeLib/OpeNoa-> ");
                OnPurchaseResponse(null, ResponseStatus.ServerError);
            }
        }
    }
}
