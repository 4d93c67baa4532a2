/*
 * Asks the server which marketing consent variant applies and reports the answer through
 * ConsentInfoResponseCompleted. RetreiveConsentVariant posts an empty ConsentQueryData. On
 * completion it either parses a SingleMarketingConsentData or maps the failure to an ErrorData,
 * and the event receives exactly one non-null value of the two.
 */
namespace Nokia.Noa.Sdk.Core
{
	using System;
	using Nokia.Noa.Sdk.Communication;
	using Nokia.Noa.Sdk.Data;
	using Nokia.Noa.Sdk.Data.SerializationClasses;
	using Nokia.Noa.Sdk.Protocol;
	using Nokia.Noa.Sdk.Utilities;
	using Nokia.Noa.Sdk.Utilities.NAC;

	/// <summary>
	/// This is a class that is in charge of retriving the consent treatment the user.
	/// </summary>
	internal class SingleMarketingConsent
	{
		#region Public Member Variables

		internal event SingleMarketingConsentResponseHandler ConsentInfoResponseCompleted;

		#endregion

		#region Private Static Methods

		private static string GetRestUri()
		{
			return ClientConfig.ServerUrl + "consentqueryvariant";
		}

		#endregion

		#region Public Member Functions

		internal void RetreiveConsentVariant()
		{
			try
			{
				var consentInfoData = new ConsentQueryData();
				// No OAuth token or secret is passed to the request builder for this query.
				var requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(), consentInfoData, null, null, null, null, true);
				var httpManager = new HttpManager(requestBuilder);
				httpManager.ResponseComplete += new HttpResponseCompleteEventHandler((eventArgs) =>
				{
					Logger.Log(this, "Finish : NetworkCall : RetreiveConsentVariant");
					// Without a subscriber at completion time the result is discarded.
					if (ConsentInfoResponseCompleted != null)
					{
						ErrorData errorData = null;
						SingleMarketingConsentData smcInfo = null;
						try
						{
							if (eventArgs.Error == null)
							{
								smcInfo = ResponseParser.ParseDCS<SingleMarketingConsentData>(eventArgs.Response);
								// A success body that parses to null is treated as a failure, so
								// subscribers never receive (null, null).
								if (smcInfo == null)
								{
									errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
								}
							}
							else
							{
								// The checks match exact types. No network, a timeout and device
								// clock skew each get a fixed code. Anything else tries the server
								// error body and falls back to errorUnknown.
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
									errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", string.Empty, string.Empty);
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

						ConsentInfoResponseCompleted(errorData, smcInfo);
					}
				});
				Logger.Log(this, "Start : NetworkCall : RetreiveConsentVariant");
				httpManager.Execute();

				// Logs the ser_sasmc NAC event once the request is started, whatever its outcome.
				NacLogger.Log("ser_sasmc", null);
			}
			catch (Exception ex)
			{
				Logger.Log(this, "Failed to create consent query variant request");
				Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
				var errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
				// A setup failure reports errorUnknown with no consent data through the same
				// event.
				ConsentInfoResponseCompleted(errorData, null);
				NoaUtility.SendSystemErrorNacEvent(ex);
			}
		}

		#endregion
	}
}
