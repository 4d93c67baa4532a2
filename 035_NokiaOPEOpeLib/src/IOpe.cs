/*
 * Contract of the payment client: seven request methods, each paired with an event whose handler
 * receives a response model and a ResponseStatus, plus the SessionData the calls share. The
 * methods return only a bool, so the response model can reach a caller only through the matching
 * event, which should be attached before the request is issued.
 */
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib
{
	/// <summary>
	/// Handler shape shared by every event below: the typed response model together with the
	/// ResponseStatus telling how the call ended.
	/// </summary>
	public delegate void OpeResponseHandler<T>(T model, ResponseStatus status);

	public interface IOpe
	{
		event OpeResponseHandler<AddCardResponse> AddCardResponse;

		event OpeResponseHandler<PurchaseAuthorizationResponse> AuthorizePurchaseResponse;
		
		event OpeResponseHandler<CardContextResponse> CardContextResponse;
		
		event OpeResponseHandler<DeleteStoredInstrumentResponse> DeleteStoredInstrumentResponse;

		event OpeResponseHandler<PaymentStatusResponse> PaymentStatusResponse;

		event OpeResponseHandler<PurchaseInformationResponse> PurchaseInformationResponse;

		event OpeResponseHandler<PurchaseResponse> PurchaseResponse;
		
		SessionData SessionData { get; set; }

		bool AddCard(AddCardRequestParams addCardReqParams);

		bool DeleteStoredInstrument(DeleteCardRequestParams deleteCardReqParams);

		bool RequestAuthorizePurchase(PurchaseAuthorizationRequestParams authReqParams);

		bool RequestCardContext(CardContextRequestParams cardContextReqParams);

		bool RequestPaymentStatus(PaymentStatusRequestParams paymentStatusRequestParams);
		
		bool RequestPurchase(PurchaseRequestParams purchaseReqParams);

		bool RequestPurchaseInformation(PurchaseInformationRequestParams infoReqParams);
	}
}
