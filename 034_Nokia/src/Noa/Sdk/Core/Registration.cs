/*
 * Registers a new account with the server, then swaps its OAuth 1.0 token for an OAuth 2.0 token
 * before reporting back. CreateAccount posts the registration data. When the response parses, it
 * fills an Account and hands it to ExchangeToken, which sends the second request and raises
 * RegistrationResponseEvent with the finished account. Failed responses become ErrorData through
 * ErrorHandler, and exceptions during setup or parsing become errorUnknown. The outcome arrives
 * only through the event, so callers subscribe before calling CreateAccount.
 */
namespace Nokia.Noa.Sdk.Core
{
	using System;
	using Nokia.Noa.Sdk.Communication;
	using Nokia.Noa.Sdk.Data;
	using Nokia.Noa.Sdk.Data.SerializationClasses;
	using Nokia.Noa.Sdk.Interface;
	using Nokia.Noa.Sdk.Protocol;
	using Nokia.Noa.Sdk.Utilities;
	using Nokia.Noa.Sdk.Utilities.NAC;

	/// <summary>
	/// This is a class that is in charge of handling registration operations like registering new user and exchanging OAuthToken1.0 to 2.0
	/// </summary>
	internal class Registration
	{
		#region Private Enums and Constants

		private enum RequestType : int
		{
			CreateAccount,
			ExchangeOAuth10With20
		}

		#endregion

		#region Public Member Variables

		/// <summary>
		/// Raised with (error, account). On success the error is null and the account is filled. A
		/// failed account request gives an error and a null account, while a failed token exchange
		/// still passes the account with its error.
		/// </summary>
		internal event NoaAuthenticationHandler RegistrationResponseEvent;

		#endregion

		#region Private Functions

		/// <summary>
		/// With token abc the exchange URI is ServerUrl + "tokens/abc/oauth20". The token goes into
		/// the path as given, and any other request type yields null.
		/// </summary>
		private string GetRestUri(RequestType reqType, string token = null)
		{
			if (reqType == RequestType.CreateAccount)// For Create New Account
			{
				return ClientConfig.ServerUrl + "accounts";
			}
			else if (reqType == RequestType.ExchangeOAuth10With20)// For exchanging the token
			{
				return ClientConfig.ServerUrl + "tokens/" + token + "/oauth20";
			}
			return null;
		}

		#endregion

		#region Public Functions

		#region CreateNewAccount
		/// <summary>
		/// This method will perform the following operation:
		/// 1.  It will convert the input to a reqest object in DCS format
		/// 2.  Request object will be sent for network call
		/// 3.  On success, the OAuth1.0 token of the new account will be exchanged for an OAuth2.0 token
		/// </summary>
		/// <param name="data"></param>
		/// <param name="svcTag"></param>
		internal void CreateAccount(RegistrationData data, string svcTag)
		{
			try
			{
				Logger.Log(this, "Start : New Account Request Creation");

				// Prepare input data for Rest Api call
				RegistrationRequestData registrationData = new RegistrationRequestData(data, svcTag);
				
				var requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.CreateAccount), registrationData, null, null, null, null, true);
				var httpManager = new HttpManager(requestBuilder);
				Logger.Log(this, "Finish : New Account Request Creation");
				httpManager.ResponseComplete += new HttpResponseCompleteEventHandler((eventArgs) =>
				{
					Logger.Log(this, "Finish : NetworkCall : CreateAccount");
					// With no subscriber at completion time the response is dropped, and the token
					// exchange never starts.
					if (RegistrationResponseEvent != null)
					{
						ErrorData errData = null;
						if (eventArgs.Error == null)
						{
							bool IsInternalError = false;
							Account account = null;
							try
							{
								// A parse failure here falls into the catch below and ends the
								// sequence with errorUnknown, without making an exchange request.
								RegistrationResponse registrationReponse = ResponseParser.ParseDCS<RegistrationResponse>(eventArgs.Response);
																
								account = new Account(registrationReponse.TokenInfo, registrationReponse.UserInfo, null);
								// A successful registration marks the privacy policy, service
								// terms and general terms as accepted on the new account.
								account.HasAcceptedPrivacyPolicy = true;
								account.HasAcceptedServiceSpecificTos = true;
								account.HasAcceptedTos = true;
							}
							catch (Exception ex)
							{
								errData = new ErrorData("errorUnknown", string.Empty, string.Empty);
								IsInternalError = true;
								NoaUtility.SendSystemErrorNacEvent(ex);
							}

							if (IsInternalError == false)
							{
								// Sign-in time comes from the server timestamp of the response,
								// and the user name comes from the caller's input.
								account.LastSignInTimestamp = eventArgs.ServerTimestamp;
								account.SignedInUserName = data.UserName;
								// No event is raised here. ExchangeToken raises it after the
								// second request, so success is reported only once both calls
								// finish.
								ExchangeToken(account);
							}
							else
							{
								RegistrationResponseEvent(errData, null);
							}
						}
						else
						{
							errData = ErrorHandler(eventArgs);
							RegistrationResponseEvent(errData, null);
						}
					}
				});
				Logger.Log(this, "Start : NetworkCall : CreateAccount");
				httpManager.Execute();

				// Logs the ser_nareg NAC event right after the request is started, before any
				// response arrives, so it is recorded whatever the outcome.
				NacLogger.Log("ser_nareg", null);
			}
			catch (Exception ex)
			{
				Logger.Log(this, "Failed to create registration request");
				Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
				// Exceptions while building or starting the request are reported through the same
				// event as errorUnknown with no account.
				var errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				RegistrationResponseEvent(errorData, null);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
		}
		#endregion CreateNewAccount

		#region ExchangeToken
		/// <summary>
		/// This method will perform OauthToken1.0 to OauthToken2.0 exchange
		/// </summary>
		/// <param name="account"></param>
		private void ExchangeToken(Account account)
		{
			try
			{
				Logger.Log(this, "Start : New Account OAuthExchange1.0to2.0 Request Creation");

				// Sends a GET to the exchange endpoint, passing the account's OAuth 1.0 token and
				// secret to the request builder.
				var requestBuilder = new RequestBuilder<DataClass>("GET", GetRestUri(RequestType.ExchangeOAuth10With20, account.Oauth10Token), null, account.Oauth10Token, account.TokenSecret, null, null, true);
				var httpManager = new HttpManager(requestBuilder);
				Logger.Log(this, "Finish : New Account OAuthExchange1.0to2.0 Request Creation");
				httpManager.ResponseComplete += new HttpResponseCompleteEventHandler((eventArgs) =>
				{
					Logger.Log(this, "Finish : NetworkCall : Oauth10to20Exchange");

					ErrorData errData = null;
					try
					{
						if (eventArgs.Error == null)
						{
							OAuth20TokenExchangeResponse oAuthExchangeResponse = ResponseParser.ParseDCS<OAuth20TokenExchangeResponse>(eventArgs.Response);
							account.Oauth20Token = oAuthExchangeResponse.AccessToken;
							account.OAuth20RefreshToken = oAuthExchangeResponse.RefreshToken;
							// The OAuth 2.0 expiry and time-to-live are copied from the OAuth 1.0
							// values of the registration response, not read from this response.
							account.TokenInfo.OAuth20TokenExpiry = account.TokenInfo.OAuth10TokenExpiry;
							account.TokenInfo.OAuth20TimeToLive = account.TokenInfo.OAuth10TimeToLive;
						}
						else
						{
							errData = ErrorHandler(eventArgs, false);
						}
					}
					catch (Exception ex)
					{
						errData = new ErrorData("errorUnknown", string.Empty, string.Empty);
						NoaUtility.SendSystemErrorNacEvent(ex);
					}
					// Raised on every outcome of this callback, and the account is attached even
					// when errData is set.
					RegistrationResponseEvent(errData, account);
				});
				Logger.Log(this, "Start : NetworkCall : Oauth10to20Exchange");
				httpManager.Execute();
			}
			catch (Exception ex)
			{
				Logger.Log(this, "Failed to create ExchangeOAuth10With20 request");
				Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
				var errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				RegistrationResponseEvent(errorData, null);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
		} 
		#endregion ExchangeToken

		#region ErrorHandler
		/// <summary>
		/// Maps a failed response to ErrorData. It checks in turn for no network, a timeout and
		/// device clock skew, and then for a server error body. The type checks are exact, so a
		/// subclass of these exceptions falls through to the body branch.
		/// </summary>
		private ErrorData ErrorHandler(HttpResponseCompleteEventArgs eventArgs, bool registrationResponse = true)
		{
			ErrorData errorData = null;
			try
			{
				if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
				{
					errorData = new ErrorData("networkUnAvailable", string.Empty, string.Empty);
				}
				else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
				{
					errorData = new ErrorData("networkTimeout", string.Empty, string.Empty);
				}
				else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
				{
					errorData = new ErrorData("Device Time out of sync", string.Empty, string.Empty);
				}
				else if (!string.IsNullOrEmpty(eventArgs.Response))
				{
					errorData = new ErrorData();
					// If the body does not parse as ErrorData and registrationResponse is true,
					// the error is read from the RegistrationError of a RegistrationResponse. A
					// null parse there throws, and the catch turns it into errorUnknown.
					errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);
					if (errorData == null && registrationResponse == true)
					{
						RegistrationResponse response = ResponseParser.ParseDCS<RegistrationResponse>(eventArgs.Response);
						errorData = response.RegistrationError.Error;
					}
				}
				else
				{
					errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				}
			}
			catch (Exception ex)
			{
				errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
			// The fallback guarantees a non-null ErrorData to every caller.
			return errorData ?? new ErrorData("errorUnknown", string.Empty, string.Empty);
		} 
		#endregion ErrorHandler

		#endregion

	}
}
