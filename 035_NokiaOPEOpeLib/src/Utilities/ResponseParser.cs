/*
 * Turns the raw text of a reply into a response model and a ResponseStatus. Empty text and text
 * containing the SsoAuthFailed phrase are classified without parsing; anything else is
 * deserialized as XML into the requested type, and for the known request types a Result other than
 * OK downgrades the status. The model is returned even when the status reports an error, so
 * callers can read its ErrorText and ErrorTitle.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Utilities
{
	internal class ResponseParser
	{
		private const string SsoAuthFailed = "Authentication failed";

		public static object ParseResponse(
										   string responseString, 
										   Exception error, 
										   Type responseType, 
										   RequestType requestType,
										   out ResponseStatus status
											)
		{
			object resultObject = null;
			status = ResponseStatus.OK;

			Logger.GetInstance().AddEntry("Response: " + responseString, "OpeLib/ResponseParser-> ");
		    
            // Empty text counts as a connection failure; the exception, if any, is only logged, so
            // the status carries no detail of it.
            if (string.IsNullOrEmpty(responseString))
			{
				status = ResponseStatus.HttpConnectionError;
				
                if (error != null)
				{
					Logger.GetInstance().AddEntry("Response error: " + error, "OpeLib/ResponseParser-> ");
				}

			    return null;
			}

		    // The phrase is matched anywhere in the text and before any parsing, so a well-formed
		    // reply that contains it is still reported as SsoAuthError.
		    if (responseString.Contains(SsoAuthFailed))
			{
				status = ResponseStatus.SsoAuthError;
				return null;
			}
		    
            // An exception that came with non-empty text, such as an error body, plays no further
            // part; the status then comes from the body alone.
            try
			{
				// Create a serializer for the response type to deserialize the response
				var serializer = new XmlSerializer(responseType);

				using (var responseReader = new StringReader(responseString))
				{
					// A body that is not XML for responseType throws, which ends in the catch with
					// ServerError and a null model.
					resultObject = serializer.Deserialize(responseReader);

					// Each case applies one rule: when the cast succeeds and Result is not OK,
					// OpeError if both ErrorText and ErrorTitle are non-empty, otherwise
					// UnspecifiedError; a reply that casts to a different type keeps OK.
					switch (requestType)
					{
						case RequestType.AddCard:
							var addCardResponse = resultObject as AddCardResponse;
							if (addCardResponse != null && addCardResponse.Result != AddCardResult.OK)
							{
								// Example: Result MaxCardCountReached with a title but an empty
								// text gives UnspecifiedError.
								status = !string.IsNullOrEmpty(addCardResponse.ErrorText) && !string.IsNullOrEmpty(addCardResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						case RequestType.CardContext:
							var cardContextResponse = resultObject as CardContextResponse;
							if (cardContextResponse != null && cardContextResponse.Result != CardContextResult.OK)
							{
								status = !string.IsNullOrEmpty(cardContextResponse.ErrorText) && !string.IsNullOrEmpty(cardContextResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						case RequestType.DeleteCard:
							var deleteCardResponse = resultObject as DeleteStoredInstrumentResponse;
							if (deleteCardResponse != null && deleteCardResponse.Result != StoredInstrumentResult.OK)
							{
								status = !string.IsNullOrEmpty(deleteCardResponse.ErrorText) && !string.IsNullOrEmpty(deleteCardResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						case RequestType.PurchaseInformation:
							var infoResponse = resultObject as PurchaseInformationResponse;
							if (infoResponse != null && infoResponse.Result != PurchaseInformationResult.OK)
							{
								status = !string.IsNullOrEmpty(infoResponse.ErrorText) && !string.IsNullOrEmpty(infoResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						case RequestType.PurchaseAuthorization:
							var authResponse = resultObject as PurchaseAuthorizationResponse;
							if (authResponse != null && authResponse.Result != PurchaseAuthorizationResult.OK)
							{
								status = !string.IsNullOrEmpty(authResponse.ErrorText) && !string.IsNullOrEmpty(authResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						case RequestType.Purchase:
							var purchaseResponse = resultObject as PurchaseResponse;
							if (purchaseResponse != null && purchaseResponse.Result != PurchaseResult.OK)
							{
								status = !string.IsNullOrEmpty(purchaseResponse.ErrorText) && !string.IsNullOrEmpty(purchaseResponse.ErrorTitle) ? ResponseStatus.OpeError : ResponseStatus.UnspecifiedError;
							}
							break;
						// Request types without a case keep OK whatever the body says.
						default:
							Logger.GetInstance().AddEntry("Unable to check the result status of this request type: " + requestType, "OpeLib/ResponseParser-> ");
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().AddEntry("Problem parsing the response: " + ex, "OpeLib/ResponseParser-> ");
				// Any exception, during deserialization or after it, gives ServerError; the
				// returned object is whatever had been assigned before it.
				status = ResponseStatus.ServerError;
			}

			return resultObject;
		}
	}
}
