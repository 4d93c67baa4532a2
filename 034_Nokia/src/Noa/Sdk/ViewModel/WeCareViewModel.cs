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
    /// The WeCareVieWModel class is the ViewModel class for the WeCarePage's
    /// View (WeCarePage.xaml) and inherits from the base ViewModelBase class
    /// </summary>
    public class WeCareViewModel : ViewModelBase
    {        
        private bool _isTosRequested;
        private bool _isPPRequested;

        /// <summary>
        /// Class constructor.
        /// </summary>
        internal WeCareViewModel()
        {
            //Reset overlay elements
            ResetUiElements(true);
        }
        #region Public Properties
        /// <summary>
        /// Raised on the dispatcher thread after every request, whether it succeeded or failed.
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

        

        #endregion

        #region Private methods
        /// <summary>
        /// Requests the Terms and Policy url of the passed country
        /// </summary>
        /// <param name="country">The country for which to retrieve the Urls</param>
        internal void RetrieveTermsAndPolicyUrl(string country)
        {
            // The overlay is set on the calling thread, so this must run on the UI thread; it is
            // hidden again through the dispatcher when the request completes.
            IsOverlayCanvasVisible = true;            
            // Subscribe before the request so a completion raised during the call still arrives.
            // The handler unsubscribes itself, so every request subscribes again.
            NoaEngine.Instance.TosUrlRetreivalCompleted += new NoaTosUrlResponseHandler(OnTosUrlRetreivalCompleted);
            // The language comes from the current UI culture as a two-letter code, e.g. "de" for
            // de-DE.
            NoaEngine.Instance.RetrieveTermsAndPolicyUrl(country, CultureInfo.CurrentCulture.TwoLetterISOLanguageName, URLFormat.URLHtml);
        }
        #endregion

        #region UI Related methods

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
        #endregion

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

            // The error is shown to the user, but the page event below still fires with it, so
            // subscribers must check errorData before using urls.
            if (errorData != null)
            {
                ErrorStatus error = errorData.ClientErrorCode();
                HandleGenericError(error, true, false);
            }
            
            //Reset UI elements
            ResetUiElements(true);

            //Notify the Ui page about the retreival of the Url's
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Queued after the overlay reset, so the overlay is already hidden when
                // subscribers run.
                if (null != TosUrlRetreivalCompleted)
                {
                    TosUrlRetreivalCompleted(errorData, urls);
                }
            });
        }
        #endregion
    }
}
