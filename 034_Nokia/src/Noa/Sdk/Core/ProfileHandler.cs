/*
 * Fetches the signed-in account's profile with a Bearer-token GET and stores it in
 * ClientSession.Account. FetchProfileInfo checks the session, marks profile retrieval as pending,
 * sends the request and passes the response to OnProfileFetchingComplete. That method parses the
 * profile, fills in a missing signed-in user name, may persist the session, clears the pending
 * flag and reports the error code through _profileTask. With a _profileTask, FetchProfileInfo
 * waits for that code and returns it. Without one, the request is fire-and-forget and Ok is
 * returned at once.
 */
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Protocol;
using System.Threading.Tasks;
using System;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.HttpTransfer;
using HttpResponseCompleteEventArgs = Nokia.Noa.Sdk.HttpTransfer.HttpResponseCompleteEventArgs;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// This class handles the execution flow of Profile fetching
    /// </summary>
    internal class ProfileHandler:CoreHandler
    {
        /// <summary>
        /// This is optional. When it is null, the fetch outcome is reported nowhere and
        /// FetchProfileInfo always returns Ok.
        /// </summary>
        TaskCompletionSource<NoaErrorPrivate> _profileTask;

        internal ProfileHandler(TaskCompletionSource<NoaErrorPrivate> profileCompletionTask = null)
        {
            _profileTask = profileCompletionTask;
        }
        private string GetRestUri()
        {
            return  ClientConfiguration.ServerUrl + "rest/1.0/accounts/@me/profile";
        }

        /// <summary>
        ///  This method is responsible for triggering network call to fetch the profile information
        /// </summary>
        internal async Task<NoaErrorPrivate> FetchProfileInfo(bool saveSession = true)
         {
            // retTask holds the value returned in the awaited mode. It gets UnknownError when the
            // session check or request setup fails; otherwise the continuation below copies into
            // it whatever _profileTask receives.
            var retTask = new TaskCompletionSource<NoaErrorPrivate>();
            if (CheckForValidSession())
            {
                try
                {
                    OAuth20Request request = new OAuth20Request("GET", GetRestUri());
                    // The header value is the scheme "Bearer", one space, then the current access
                    // token.
                    request.Header = "Bearer" + ' ' + ClientSession.Account.TokenInfo.Token;
                    // OnProfileFetchingComplete clears this flag once a response has been handled.
                    ClientSession.Account.IsProfileRereivalPending = true;

                    HttpResponseCompleteEventArgs eventArgs = null;

                    if (_profileTask != null)
                    {
                        // The continuation is registered before the request is sent, so the code
                        // that OnProfileFetchingComplete sets on _profileTask flows into retTask.
                        _profileTask.Task.ContinueWith((task) => {
                            retTask.SetResult(task.Result);
                        });

                        NetworkManager networkManager = new NetworkManager();
                        eventArgs = await networkManager.InitiateRequest(request);
                        OnProfileFetchingComplete(eventArgs, saveSession);

                    }
                    else
                    {
                        NetworkManager networkManager = new NetworkManager();
                        // The request is not awaited here. The completion handler runs in a
                        // continuation, and this method carries on to return Ok without waiting.
                        var task = networkManager.InitiateRequest(request);
                        task.ContinueWith((t) => {
                            OnProfileFetchingComplete(t.Result, saveSession);
                        });

                    }
                }
                catch (Exception)
                {
                    retTask.SetResult(NoaErrorPrivate.UnknownError);
                }
            }
            else
            {
                retTask.SetResult(NoaErrorPrivate.UnknownError);
            }

            // In the awaited mode the caller gets the code from OnProfileFetchingComplete, for
            // example UnknownError when parsing fails.
            if (_profileTask != null)
            {
                // Blocks until retTask is set.
                return retTask.Task.Result;
            }
            else
            {
                // Ok here only means the call returned. The request may still be running, or may
                // never have been sent if the session check failed.
                return NoaErrorPrivate.Ok;
            }
        }

        private void OnProfileFetchingComplete(HttpResponseCompleteEventArgs eventArgs, bool saveSession = true)
        {
            NoaErrorPrivate error = eventArgs.Error;
            // profile starts as the existing account, so that if the call or parsing fails, that
            // same account is written back unchanged.
            Account profile = ClientSession.Account;
            if (error == NoaErrorPrivate.Ok)
            {
                try
                {
                    Logger.Log(this, "Finish : ProfileInfo Network Call");

                    Logger.Log(this, "Finish : Use case");

                    OAuth20ProfileResponse tmpProfileResponse = new OAuth20ProfileResponse();
                    var serializedProfileResponce = NoaResponse.ParseDCS<OAuth20ProfileResponse>(eventArgs.Response);
                    // On success the parsed account replaces the session's account object. A parse
                    // exception leaves profile as the old account and changes the error to
                    // UnknownError.
                    profile = serializedProfileResponce.ProfileAccount;
                }
                catch (Exception)
                {
                    error = NoaErrorPrivate.UnknownError;
                }
            }

            ClientSession.Account = profile;
            // The pending flag is cleared on every path through this method, whether the fetch
            // succeeded or failed.
            ClientSession.Account.IsProfileRereivalPending = false;

            //save it in store if profile is completely fetched. 
            if (ClientSession.Account.ProfileInfoPrivate != null && NoaUtility.CheckTermsStatus(ClientSession.Account.UserInfo.TermsInfo)!= NoaErrorPrivate.TermsNotAccepted)
            {
                //It may be the case that Consumer name may not be present. In that case based on the user preferenceable signed in username should be 
                // returned to the consumer.
                if (string.IsNullOrEmpty(ClientSession.Account.UserInfo.SignedInUserName))
                {
                    // The fallback order is the email address first, then the user name. If both
                    // are empty, SignedInUserName stays empty.
                    if(!string.IsNullOrEmpty(ClientSession.Account.UserInfo.EmailAddress))
                    {
                        ClientSession.Account.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.EmailAddress;
                    }
                    else if(!string.IsNullOrEmpty(ClientSession.Account.UserInfo.UserName))
                    {
                        ClientSession.Account.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.UserName;
                    }
                }

                // When saving fails, the result passed to _profileTask becomes UnknownError.
                if (saveSession && (!SaveSessionDetails<NoaErrorPrivate>(ClientSession.Account)))
                {
                    error = NoaErrorPrivate.UnknownError;
                }
            }

            // The result is Ok only when the HTTP call and parsing succeeded and no attempted save
            // failed. Without a completion task the outcome is dropped.
            if(null != _profileTask)
            {
                _profileTask.SetResult(error);
            }
        }

        /// <summary>
        /// Checks for valid session sepecified by token expiration time and valid session flag
        /// </summary>
        private bool CheckForValidSession()
        {
            // All of these are required: an account, a session that ClientSession reports as
            // valid, and token and user info. The request reads the token, and completion reads
            // UserInfo.
            return ((ClientSession.Account != null)
                   && (ClientSession.HasValidSession()
                   && (ClientSession.Account.TokenInfo != null && ClientSession.Account.UserInfo != null)));
        }
    }
}
