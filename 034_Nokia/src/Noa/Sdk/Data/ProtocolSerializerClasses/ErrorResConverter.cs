/*
 * Turns an account-service error reply into a single NoaErrorPrivate value. Deserialization fills
 * ErrorResponse and its nested ErrorExtensions, and MapErrorCodeToNoaErrorPrivate then reads the
 * top-level code and the detailed code. ParseOAuth20ErrorResponse builds the same object from a
 * form-encoded OAuth reply, using codes the mapper already recognizes, so both paths end in one
 * mapping.
 */
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;
using System;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "error", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ErrorResponse
	{
		[DataMember(Name = "errorCode", Order = 1)]
		internal string ErrorCode
		{
			get;
			set;
		}

		[DataMember(Name = "errorText", Order = 2)]
		internal string ErrorText
		{
			get;
			set;
		}

		[DataMember(Name = "extensions", Order = 3)]
		internal ErrorExtensions ErrorExtensions
		{ 
			get;
			set;
		}

		/// <summary>
		/// The top-level code sets a first guess, and a matching detailed code then overrides it,
		/// even back to UnknownError for InvalidOrExpiredExternalToken. Example: errorCode
		/// "notAuthorized" with detailedErrorCode "emailAddressReserved" gives UserNameReserved,
		/// while an unlisted detailed code leaves NotAuthorised.
		/// </summary>
		internal NoaErrorPrivate MapErrorCodeToNoaErrorPrivate()
		{
			NoaErrorPrivate errorCode = NoaErrorPrivate.UnknownError;

			if (!String.IsNullOrEmpty(this.ErrorCode))
			{
				switch (this.ErrorCode)
				{
					case "invalidCredentails":
					case "operationFailed":
						errorCode = NoaErrorPrivate.InvalidCredentials;
						break;
					case "notAuthorized":
						errorCode = NoaErrorPrivate.NotAuthorised;
						break;
				}
			}

			if ((this.ErrorExtensions != null) && (!String.IsNullOrEmpty(this.ErrorExtensions.DetailedErrorCode)))
			{
				switch (this.ErrorExtensions.DetailedErrorCode)
				{
					case "LoginNeedsApproval":
						errorCode = NoaErrorPrivate.LoginNeedsApproval;
						break;
					case "InvalidOrExpiredExternalToken":
						errorCode = NoaErrorPrivate.UnknownError;
						break;
					case "emailAddressReserved":
						errorCode = NoaErrorPrivate.UserNameReserved;
						break;
				}
			}

			return errorCode;
		}

		/// <summary>
		/// Only the first parameter's name and the second parameter's value are checked, and the
		/// value is compared without URL decoding, so spaces must appear as '+'. Example:
		/// "error=x&amp;desc=invalid+refresh_token" sets ErrorCode to "notAuthorized"; any other
		/// input sets "unknown", which maps to UnknownError.
		/// </summary>
		internal static ErrorResponse ParseOAuth20ErrorResponse(string response)
		{
			var oauthErrorRsp = new ErrorResponse();
			string[] rspParams = response.Split(new char[] { '&' });

			if (rspParams.Length >= 2)
			{
				string[] paramData = rspParams[0].Split(new char[] { '=' });
				if (paramData[0].Equals("error"))
				{
					string[] errData = rspParams[1].Split(new char[] { '=' });
					switch (errData[1])
					{
						case "invalid+credentials+provided":
							oauthErrorRsp.ErrorCode = "invalidCredentails";
							return oauthErrorRsp;

						case "invalid+refresh_token":
							oauthErrorRsp.ErrorCode = "notAuthorized";
							return oauthErrorRsp;
					}
				}
			}

			oauthErrorRsp.ErrorCode = "unknown";
			return oauthErrorRsp;
		}
	}


	[DataContract(Name = "extensions", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ErrorExtensions
	{
		[DataMember(Name = "detailedErrorCode", Order = 1)]
		internal string DetailedErrorCode
		{
			get;
			set;
		}
	}
}
