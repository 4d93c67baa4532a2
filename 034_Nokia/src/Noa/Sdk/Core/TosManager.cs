/*
 * Fetches the Terms of Use and privacy policy URLs for a country, language and format, and posts a
 * terms update for the signed-in account. Each public method builds its URI with GetRestUri, sends
 * one request through HttpManager and reports through its own event. Both handlers map failures to
 * ErrorData with the same order of checks, and exceptions during setup are reported as
 * errorUnknown. UpdateTos reads the account id and OAuth 1.0 credentials from
 * PersistentDataHandler's current session, so an account must be signed in first.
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
	/// This class is in charge of handling Terms Of Use requests of the user.
	/// </summary>
	internal class TosManager
	{
		#region Private Enums and Constants

		private enum RequestType : int
		{
			RetrieveTermsAndPolicyUrls,
			UpdateTOS
		}
		#endregion

		#region Public Member Variables

		internal event NoaTosUrlResponseHandler RetrieveTosResponse;

		internal event NoaGenericResponseHandler UpdateTosResponse;

		#endregion

		#region Private Functions

		/// <summary>
		/// Builds the query from whichever values are set. Language en, country GB and URLHtml give
		/// ServerUrl + "services/" + SerivceName + "?lang=en&amp;country=GB&amp;format=html". With
		/// neither language nor country set, the query is just "?format=text". Values are appended
		/// as given, and any format other than URLHtml maps to text.
		/// </summary>
		private string GetRestUri(RequestType reqType, string accountId = null, string country = null, string language = null, Nokia.Noa.Sdk.Interface.URLFormat format = Nokia.Noa.Sdk.Interface.URLFormat.URLText)
		{
			if (reqType == RequestType.RetrieveTermsAndPolicyUrls)
			{
				string url = ClientConfig.ServerUrl + "services/" + ClientConfig.SerivceName + "?";
				if (!string.IsNullOrEmpty(language))
				{
					url = url + "lang=" + language + "&";
				}
				if (!string.IsNullOrEmpty(country))
				{
					url = url + "country=" + country + "&";
				}
				url = url + "format=" + (format == Nokia.Noa.Sdk.Interface.URLFormat.URLHtml ? "html" : "text");
				return url;
			}
			else if (reqType == RequestType.UpdateTOS)
			{
				// The account id is appended directly to the terms path.
				return ClientConfig.ServerUrl + "terms/" + accountId;

			}
			return null;
		}

		#endregion

		#region Public Functions

		#region RetrieveTermsAndPolicyUrls
		/// <summary>
		/// Method to retrieve URL's for Tos and Privacy policy. 
		/// </summary>
		/// <param name="country"></param>
		/// <param name="language"></param>
		/// <param name="format"></param>
		internal void RetrieveTermsAndPolicyUrls(string country, string language, Nokia.Noa.Sdk.Interface.URLFormat format)
		{
			try
			{
				// Sent without OAuth credentials and without reading the session.
				var requestBuilder = new RequestBuilder<DataClass>("GET", GetRestUri(RequestType.RetrieveTermsAndPolicyUrls, null, country, language, format), null, null, null, null, null, true);
				var httpManager = new HttpManager(requestBuilder);
				httpManager.ResponseComplete += new HttpResponseCompleteEventHandler((eventArgs) =>
				{
					Logger.Log(this, "Finish : NetworkCall : DownloadTosPp");

					// Without a subscriber at completion time the response is ignored.
					if (RetrieveTosResponse != null)
					{
						ErrorData errorData = null;
						NokiaUrls urls = null;
						try
						{
							if (eventArgs.Error == null)
							{
								urls = ResponseParser.ParseDCS<NokiaUrls>(eventArgs.Response);
								if (urls == null)
								{
									// A success body that does not parse is reported as
									// resourceNotFound, not errorUnknown.
									errorData = new ErrorData("resourceNotFound", string.Empty, string.Empty);
								}
							}
							else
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
									errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);
								}
								else
								{
									errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
								}
							}
						}
						catch (Exception ex)
						{
							errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
							NoaUtility.SendSystemErrorNacEvent(ex);
						}
						// Covers a server error body that parsed to null, so the event never
						// receives both values null.
						if (errorData == null && urls == null)
						{
							errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
						}
						RetrieveTosResponse(errorData, urls);
					}
				});
				Logger.Log(this, "Start : NetworkCall : DownloadTosPp");
				httpManager.Execute();
			}
			catch (Exception ex)
			{
				Logger.Log(this, "Failed to create terms and policy url retrieval request");
				Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
				var errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				RetrieveTosResponse(errorData, null);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
		} 
		#endregion RetrieveTermsAndPolicyUrls

		#region UpdateTos
		/// <summary>
		/// Method to update Tos 
		/// </summary>
		internal void UpdateTos()
		{
			try
			{
				// The request body is built with a literal true, while HasAcceptedTos only sets
				// the NAC choice logged below.
				var tosRequest = new TermsUpdateRequest(true);
				// Reads the account id, token and secret from the current session. A missing
				// session or account throws into the outer catch and is reported as errorUnknown.
				var requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.UpdateTOS, PersistentDataHandler.Instance.Session.Account.AccountId, null, null, Nokia.Noa.Sdk.Interface.URLFormat.URLText), tosRequest, PersistentDataHandler.Instance.Session.Account.Oauth10Token, PersistentDataHandler.Instance.Session.Account.TokenSecret, null, null, true);
				var httpManager = new HttpManager(requestBuilder);
				httpManager.ResponseComplete += new HttpResponseCompleteEventHandler((eventArgs) =>
				{
					Logger.Log(this, "Finish : NetworkCall : TermsUpdate");
					if (UpdateTosResponse != null)
					{
						ErrorData errorData = null;
						try
						{
							// A completed request with no Error counts as success and leaves
							// errorData null.
							if (eventArgs.Error != null)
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
									errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);
								}
								else
								{
									errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
								}
							}
						}
						catch (Exception ex)
						{
							errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
							NoaUtility.SendSystemErrorNacEvent(ex);
						}

						// Covers an error body that parsed to null, so every failed request
						// reports a non-null error.
						if (errorData == null && eventArgs.Error != null)
						{
							errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
						}
						// Only the error is passed, and null means the terms update succeeded.
						UpdateTosResponse(errorData);
					}
				});
				Logger.Log(this, "Start : NetworkCall : TermsUpdate");
				httpManager.Execute();
				var data = new System.Collections.Generic.Dictionary<string, string>();
				// The choice is accept or decline according to HasAcceptedTos at call time. The
				// event is logged once the request is started, before its response.
				data.Add("ser_naterup_choice", PersistentDataHandler.Instance.Session.Account.HasAcceptedTos ? "accept" : "decline");

				NacLogger.Log("ser_naterup", data);
			}
			catch (Exception ex)
			{
				Logger.Log(this, "Failed to create update TOS request");
				Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
				var errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				UpdateTosResponse(errorData);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
		} 
		#endregion UpdateTos

		#endregion
	}
}
