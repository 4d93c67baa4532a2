using System.Linq;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;

using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;


namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// The TermsUpdateViewModel class is the ViewModel class for the terms update page's
    /// View and inherits from the base ViewModelBase class
    /// </summary>
    public class TermsUpdateViewModel : ViewModelBase
    {
        private bool _isTosRequested;
        private bool _isPPRequested;

        /// <summary>
        /// Class constructor.
        /// </summary>
        internal TermsUpdateViewModel()
        {
            //Reset overlay elements
            ResetUiElements(true);
        }

        /// <summary>
        /// Raised on the dispatcher thread once per completed request, on success and on failure.
        /// </summary>
        internal event NoaTosUrlResponseHandler TosUrlRetreivalCompleted;

        /// <summary>
        /// Determines whether the user requested the Terms of Service (ToS) page or not
        /// </summary>
        public bool IsTosRequested
        {
            get { return _isTosRequested; }
            set { _isTosRequested = value; }
        }

        /// <summary>
        /// Determines whether the user requested the Privacy Policy (PP) page or not
        /// </summary>
        public bool IsPPRequested
        {
            get { return _isPPRequested; }
            set { _isPPRequested = value; }
        }

        /// <summary>
        /// Requests the Terms and Policy url of the passed country
        /// </summary>
        /// <param name="country">The country for which to retrieve the Urls</param>
        internal void RetrieveTermsAndPolicyUrl(string country)
        {           
            // The overlay is set on the calling thread here, not through the dispatcher as in the
            // completion handler, so this must be called from the UI thread.
            IsOverlayCanvasVisible = true;
            // Subscribe before starting the request so a completion raised during the call is not
            // missed. The handler removes itself, so each request needs its own subscription.
            NoaEngine.Instance.TosUrlRetreivalCompleted += new NoaTosUrlResponseHandler(OnTosUrlRetreivalCompleted);
            // The language is the current UI culture's two-letter ISO code, e.g. "en" for en-US or
            // "fi" for fi-FI; the links are always requested as HTML.
            NoaEngine.Instance.RetrieveTermsAndPolicyUrl(country, CultureInfo.CurrentCulture.TwoLetterISOLanguageName, URLFormat.URLHtml);            
        }

        /// <summary>
        /// Resets the UI elements in this page (to display overlay progress bar)
        /// </summary>
        /// <param name="runInDispatcher">Whether the action(s) are to run in dispatcher or not</param>        
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    IsOverlayCanvasVisible = false;
                });
            }

            else
            {
                IsOverlayCanvasVisible = false;
            }
        }

        #region Event Handlers
        /// <summary>
        /// Event handler for getting the Terms and Policy Urls
        /// </summary>
        /// <param name="errorData">ErrorData (null in case there is no error)</param>
        /// <param name="urls">The Urls object</param>
        private void OnTosUrlRetreivalCompleted(ErrorData errorData, NokiaUrls urls)
        {
            //Unsubscribe for TosUrlRetreiver completion event
            NoaEngine.Instance.TosUrlRetreivalCompleted -= new NoaTosUrlResponseHandler(OnTosUrlRetreivalCompleted);
            
            // A failure is reported to the user here, but the page event below is still raised,
            // with the same errorData, so subscribers must check it before using urls.
            if (errorData != null)
            {
                ErrorStatus error = errorData.ClientErrorCode();
                HandleGenericError(error, true, false);
            }

            //Reset Ui elements
            ResetUiElements(true);           

            //Notify the Ui page about the retreival of the Url's
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // The event is checked inside the queued action, so it sees subscribers as they
                // stand when the dispatcher runs it. The overlay reset is queued first, so the
                // overlay is hidden before subscribers run.
                if (null != TosUrlRetreivalCompleted)
                {
                    TosUrlRetreivalCompleted(errorData, urls);
                }
            });
        }
        #endregion

        #region Signin+Tos Mergeflow SDK calls

        /// <summary>
        /// Raised on the dispatcher thread with null on success or the engine's error data on
        /// failure.
        /// </summary>
        internal event NoaGenericResponseHandler TosUpdateCompleted;

        /// <summary>
        /// Updates the Tos acceptance info for the sign in flow
        /// </summary>
        internal void UpdateTosInfo()
        {
            //Display overlay
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // These are queued to the dispatcher, so they apply on the UI thread whatever
                // thread calls this, possibly after the engine call below has started.
                IsOperationInProgress = true;
                IsOverlayCanvasVisible = true;
            });            

            // Subscribed before the call so a completion raised during it still reaches the
            // handler, which then unsubscribes.
            NoaEngine.Instance.TosUpdateCompleted += new NoaGenericResponseHandler(OnTosUpdateCompletion);
            NoaEngine.Instance.UpdateTosInfo();
        }

        /// <summary>
        /// Handler that processes the response from the sdk with regards to the Tos updations
        /// </summary>
        /// <param name="data">Error data - null in case there is no error</param>
        internal void OnTosUpdateCompletion(ErrorData data)
        {
            // The overlay is hidden whether or not the update failed; errors are reported below.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                //Hide overlay
                IsOperationInProgress = false;
                IsOverlayCanvasVisible = false;
            });         

            //Unsubscribe for Tos update completion
            NoaEngine.Instance.TosUpdateCompleted -= new NoaGenericResponseHandler(OnTosUpdateCompletion);

            if (data != null)
            {
                ErrorStatus errorStatus = data.ClientErrorCode();
                HandleGenericError(errorStatus, true, false);
            }
            
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Raised even after an error was shown, so subscribers decide what to do from
                // data.
                if (null != TosUpdateCompleted)
                {                    
                    TosUpdateCompleted(data);
                }
            });
        }

        /// <summary>
        /// Fires the signin complete event, notifying the consumer app about the signin status
        /// </summary>
        /// <param name="error">error data</param>
        internal void FireSignInResponse(ErrorData error)
        {
            // Cleared first, whatever the outcome, so terms acceptance is not asked for again for
            // this sign-in.
            NoaEngine.Instance.NeedsTosAcceptance = false;

            //Hide overlay
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                IsOperationInProgress = false;
                IsOverlayCanvasVisible = false;
            });            

            if (error == null)
            {
                // The token refresh timer starts only after a successful sign-in.
                NoaEngine.Instance.StartTimerForTokenRefresh(true);
            }

            // In a silent sign-in only success is reported to the consumer app; a failure is not
            // reported at all.
            if (!NoaEngine.Instance.TosCheckOnSdkSilentSignIn)
            {
                if (error == null)
                {
                    // On success, the account is read from the persisted session rather than from
                    // a parameter.
                    NoaEngine.Instance.FireSignInResponse(null, PersistentDataHandler.Instance.Session.Account, true);
                }
                else
                {
                    NoaEngine.Instance.FireSignInResponse(error, null, false);
                }
            }
            else
            {
                if (error == null)
                {
                    NoaEngine.Instance.FireSignInResponse(null, PersistentDataHandler.Instance.Session.Account, true);
                }
            }
            // Cleared on every path so the next sign-in reports failures again.
            NoaEngine.Instance.TosCheckOnSdkSilentSignIn = false;
        }        

        /// <summary>
        /// Internal sdk signout
        /// </summary>
        internal void SignOut()
        {
            NoaEngine.Instance.SignOut(false);
        }
        #endregion
    }
}
