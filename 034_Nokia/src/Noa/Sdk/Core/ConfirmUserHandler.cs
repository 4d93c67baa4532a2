/*
 * Confirms the current user by running one of several sign-in flows, chosen by type, and reports
 * one outcome on the caller's completion source. ConfirmUser gives GetHandler a private completion
 * source, which the chosen sign-in handler completes. Ok or TermsNotAccepted resets the shared
 * attempt counter, loads the profile and passes to HandleErrorConditions, which checks that the
 * same account signed in. Other results go to HandleIncorrectPasswordError, which may turn
 * repeated InvalidCredentials into AccountLocked. Internal SDK exceptions are forwarded as
 * exceptions and any other exception becomes UnknownError.
 */
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Core 
{
    class ConfirmUserHandler : CoreHandler
    {
        /// <summary>
        /// Caller's completion source that receives the final outcome; the sign-in itself runs on a
        /// separate source so its result can be inspected first.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask = null;
        /// <summary>
        /// With the limit of 3, a counter at 2 plus one more InvalidCredentials reaches 3 and
        /// yields AccountLocked.
        /// </summary>
        const int MAX_NO_OF_ATTEMPTS = 3;
        /// <summary>
        /// Static, so the wrong-password count is shared by every instance and resets only after a
        /// lock is reported or a sign-in succeeds.
        /// </summary>
        static int _attemptsCount = 0;

        internal ConfirmUserHandler(TaskCompletionSource<NoaErrorPrivate> signInTask)
        {
            _signInTask = signInTask;
        }

         /// <summary>
         /// Authorization-code variant with no authentication data; only the WebFlow case reads
         /// code and redirectUri.
         /// </summary>
         internal async void ConfirmUser(ConfirmUserType confirmUserType, string code, string redirectUri)
        {
             ConfirmUser(null, confirmUserType, code, redirectUri);
        }

         /// <summary>
         /// Variant for flows driven by authentication data; code and redirectUri stay null.
         /// </summary>
         internal async void ConfirmUser(AuthenticationData authData, ConfirmUserType confirmUserType)
         {
             ConfirmUser(authData, confirmUserType, null, null);
         }

        internal async void ConfirmUser(AuthenticationData authData, ConfirmUserType confirmUserType, string code, string redirectUri)
        {
            try
            {
                // Captured before signing in so HandleErrorConditions can tell whether the sign-in
                // switched ClientSession to a different account.
                Account account = ClientSession.Account;
                TaskCompletionSource<NoaErrorPrivate> signInTask = new TaskCompletionSource<NoaErrorPrivate>();

                await GetHandler(authData, confirmUserType, code, redirectUri, signInTask);

                // TermsNotAccepted counts as a successful sign-in here, so the profile and session
                // are still handled before it is reported.
                if (signInTask.Task.Status == TaskStatus.RanToCompletion && (signInTask.Task.Result == NoaErrorPrivate.Ok || signInTask.Task.Result == NoaErrorPrivate.TermsNotAccepted))
                {
                    _attemptsCount = 0;
                    NoaErrorPrivate error = NoaErrorPrivate.Ok;
                    error = await FetchProfile(signInTask, error);
                    HandleErrorConditions(account, signInTask, error);
                }
                else if (!HandleIncorrectPasswordError(signInTask))
                {
                    // Failures below the lock limit, and results other than InvalidCredentials,
                    // are passed on unchanged while the counter keeps its value.
                    _signInTask.SetResult(signInTask.Task.Result);
                }

            }
            catch (NoaInternalException exception)
            {
                _signInTask.SetException(exception);
               
            }
            catch (Exception)
            {
                _signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

         private void HandleErrorConditions(Account account, TaskCompletionSource<NoaErrorPrivate> signInTask, NoaErrorPrivate error)
         {
             if (error == NoaErrorPrivate.Ok)
             {
                 // Matching account IDs mean the same user confirmed; SaveSessionDetails receives
                 // the outward source, and a false return ends this method without setting a
                 // result here.
                 if (ClientSession.Account.UserInfo.AccountId == account.UserInfo.AccountId)
                 {
                     if (!SaveSessionDetails(ClientSession.Account, _signInTask))
                     {
                         return;
                     }
                 }
                 else
                 {
                     // Another user signed in, so the previously captured account is put back and
                     // a mismatch is reported.
                     ClientSession.Account = account;
                     error = NoaErrorPrivate.ConfirmUserAccountMismatch;
                 }

                 // A TermsNotAccepted sign-in result is reported in place of both Ok and the
                 // mismatch error.
                 if (signInTask.Task.Result == NoaErrorPrivate.TermsNotAccepted)
                     _signInTask.SetResult(signInTask.Task.Result);
                 else
                     _signInTask.SetResult(error); 
             }
             else if (error == NoaErrorPrivate.ErrorInResponse)
             {
                 // ErrorInResponse from the profile fetch is reported as UnknownError.
                 _signInTask.SetResult(NoaErrorPrivate.UnknownError);
             }
             else if (error == NoaErrorPrivate.InvalidClientConfiguration)
             {
                 // Reported as an exception, the same way the catch block in ConfirmUser forwards
                 // internal exceptions.
                 _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
             }
             else
             {
                 _signInTask.SetResult(error);
             }
         }

         /// <summary>
         /// Returns true only when it has completed the outward task with AccountLocked; the
         /// counter then starts again from zero.
         /// </summary>
         private bool HandleIncorrectPasswordError(TaskCompletionSource<NoaErrorPrivate> signInTask)
         {
             if (signInTask.Task.Result == NoaErrorPrivate.InvalidCredentials)
             {
                 _attemptsCount++;
             }

             if (_attemptsCount >= MAX_NO_OF_ATTEMPTS)
             {
                 _signInTask.SetResult(NoaErrorPrivate.AccountLocked);
                 _attemptsCount = 0;
                 return true;
             }

             return false;
         }


         /// <summary>
         /// For TermsNotAccepted a profile already on the account is reused and the passed-in error
         /// (Ok) is returned; otherwise the profile fetch's result becomes the error.
         /// </summary>
         private static async Task<NoaErrorPrivate> FetchProfile(TaskCompletionSource<NoaErrorPrivate> signInTask, NoaErrorPrivate error)
         {
             ProfileInformation profileInformation = null;

             if (signInTask.Task.Result == NoaErrorPrivate.TermsNotAccepted)
             {
                 profileInformation = ClientSession.Account.ProfileInfoPrivate;
             }

             if (profileInformation == null)
             {
                 error = await new ProfileHandler(new TaskCompletionSource<NoaErrorPrivate>()).FetchProfileInfo(false);
             }
             return error;
         }

         /// <summary>
         /// Each case starts a handler bound to signInTask and awaits that task, so the caller
         /// reads a completed result; the default case starts nothing.
         /// </summary>
         private static async Task GetHandler(AuthenticationData authData, ConfirmUserType confirmUserType, string code, string redirectUri, TaskCompletionSource<NoaErrorPrivate> signInTask)
         {
             switch (confirmUserType)
             {
                 case ConfirmUserType.NoA:
                     SignInHandler signInHandler = new SignInHandler(signInTask);
                     signInHandler.SignInNoA(authData, false);
                     await signInTask.Task;
                     break;
                 case ConfirmUserType.IDP:
                     IdpSignInHandler idpSignInHandler = new IdpSignInHandler(signInTask);
                     idpSignInHandler.SignInIdp(authData, false);
                     await signInTask.Task;
                     break;
                 case ConfirmUserType.WebFlow:
                     IdpSignInHandler webFlowSignInHandler = new IdpSignInHandler(signInTask);
                     webFlowSignInHandler.SignInWithAuthorizationCode(code, redirectUri, false);
                     await signInTask.Task;
                     break;
                 // Linked and Shadow flows use only the authentication data.
                 case ConfirmUserType.Linked:
                     IdpSignInHandler idpSignHandler = new IdpSignInHandler(signInTask);
                     idpSignHandler.LinkFedAccountWithNoa(authData);
                     await signInTask.Task;
                     break;
                 case ConfirmUserType.Shadow:
                     IdpSignInHandler shadowAccountHandler = new IdpSignInHandler(signInTask);
                     shadowAccountHandler.CreateShadowAccount(authData);
                     await signInTask.Task;
                     break;
                 default:
                     break;
             }
         }
                 
    }
}
