/*
 * Declares the callback signatures for the SDK's asynchronous operations. Every one except
 * NoaGenericResponseHandler3 takes an ErrorData first, followed by the operation's result when
 * there is one: an account, URLs, pre-account data, captcha bytes, a consent or generic data. The
 * federation callback also carries the partner authentication state.
 */
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using System.IO.IsolatedStorage;
using PreAccountData = Nokia.Noa.Sdk.Data.PreAccountData;


namespace Nokia.Noa.Sdk.Core
{
    internal delegate void NoaGenericResponseHandler(ErrorData error);


    internal delegate void NoaGenericResponseHandler2<T>(ErrorData error, T data);


    /// <summary>
    /// Unlike the other callbacks, this one carries two arbitrary typed values and no ErrorData.
    /// </summary>
    internal delegate void NoaGenericResponseHandler3<T,V>(T paramOne,V paramTwo);


    internal delegate void NoaAuthenticationHandler(ErrorData error, Account account);


    internal delegate void NoaTosUrlResponseHandler(ErrorData error, NokiaUrls tosUrls);


    internal delegate void PreAccountDetectionResponseHandler(ErrorData error, PreAccountData data);


    internal delegate void CaptchaResponseHandler(ErrorData error, byte[] data);


    internal delegate void SingleMarketingConsentResponseHandler(ErrorData error, SingleMarketingConsentData data);


 	internal delegate void FederationResponseHandler<T>(ErrorData error, PartnerAuthenticationState state, T data);
}
