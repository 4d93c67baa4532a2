using System.Linq;

using System.IO.IsolatedStorage;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using System.Collections.ObjectModel;

using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Localization;

using System.Runtime.Serialization;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// The LandingScreenViewModel class is the ViewModel class for the LandingScreenViewModel page's
    /// View (LandingScreenPage.xaml) and inherits from the base ViewModelBase class
    /// </summary>
    [DataContractAttribute]
    public class LandingScreenViewModel : ViewModelBase
    {
       #region Private data members
        private bool _learnMoreClicked;
        #endregion

        /// <summary>
        /// Class constructor.
        /// </summary>
        public LandingScreenViewModel()
        {
            // Created before anything can add to it, so Providers is never null once the object
            // exists.
            Providers = new ObservableCollection<IdentityProviderInfo>();
            // The reset is queued to the dispatcher, so it runs after the constructor returns.
            ResetUiElements(true);
        }

        #region Public Properties
        internal event SingleMarketingConsentResponseHandler ConsentVariantRetreivalCompleted;
      
        /// <summary>
        /// Public property to determine if the learn more link was pressed from
        /// the landing screen
        /// </summary>
        public bool IsLearnMoreClicked
        {
            get{ return _learnMoreClicked; }
            set{ _learnMoreClicked = value; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Retreives the consent variant of the market for the country the user is
        /// signing into
        /// </summary>
        internal void RetreiveConsentVariantType()
        {
            IsOverlayCanvasVisible = true;
            // Subscribed before the request so a completion raised during the call is received.
            // The handler removes itself with a method group, which matches by target and method.
            NoaEngine.Instance.ConsentVariantRetreivalCompleted += new SingleMarketingConsentResponseHandler(ConsentInfoResponseHandler);        
            NoaEngine.Instance.RetreiveConsentVariantType();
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
                    ResetUiElementsPrivate();
                });
            }

            else
            {
                ResetUiElementsPrivate();
            }            
        }
        /// <summary>
        /// Both flags are cleared together, so the overlay and the progress state never disagree
        /// after a reset.
        /// </summary>
        private void ResetUiElementsPrivate()
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for retreiving the consent details of a partner for the market
        /// </summary>
        /// <param name="data">Error data</param>
        /// <param name="smcData">The returned consent details</param>
        private void ConsentInfoResponseHandler(ErrorData data, SingleMarketingConsentData smcData)
        {
            // Unsubscribe for ConsentVariantRetreivalCompleted callback
            NoaEngine.Instance.ConsentVariantRetreivalCompleted -= ConsentInfoResponseHandler;

            // On error smcData is not read and the variant falls back to Preticked. On success
            // smcData must not be null.
            ConsentTypeValue = data != null? ConsentType.Preticked : smcData.ConsentQueryVariant;

            //Notify UI about the completion of operation
            SingleMarketingConsentResponseHandler handler = ConsentVariantRetreivalCompleted;
            if (null != handler)
            {
                // The check runs on the callback thread; the handlers seen then are raised on the
                // dispatcher.
                Deployment.Current.Dispatcher.BeginInvoke(() => {
                    // Subscribers get the raw data and smcData, not the fallback value stored in
                    // ConsentTypeValue.
                    handler(data, smcData);
                });
            }

            //Reset UI elements
            ResetUiElements(true);
        }
        #endregion
    }

}
