namespace Nokia.OPE.OpeUI.Models
{
    using Nokia.OPE.OpeLib;
    using Nokia.OPE.OpeLib.Sso;
    using Nokia.Payments.Deprecated.Provider;
    using Nokia.Payments.Deprecated.Subscription;
    using Nokia.OPE.OpeUI.ViewModels;
    using Microsoft.Phone.Shell;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Navigation;
    using Nokia.Utilities.Phone.Notification;

    /// <summary>
    /// The static kernel class for holding initialisation parameters.
    /// </summary>
    public class Kernel
    {
        private static CheckoutViewModel checkoutViewModel;
        private static OBCheckoutViewModel obCheckoutViewModel;
        private static AddCardViewModel addCardViewModel;
        private static event UrlsRetrievedDelegate UrlsRetrieved;

        /// <summary>
        /// Gets the credit card view model singleton instance.
        /// </summary>
        /// <value>
        /// The credit card view model.
        /// </value>
        internal static AddCardViewModel AddCardViewModel
        {
            get
            {
                // A cached card model that has been flagged with ClearCard is discarded and
                // rebuilt, so the next reader gets an empty form instead of the previous card
                // details.
                if (null == addCardViewModel || addCardViewModel.ClearCard)
                {
                    addCardViewModel = new AddCardViewModel();
                    // Commands are wired only on a fresh instance; the reused instance keeps the
                    // commands it already has.
                    addCardViewModel.SetupCommands();
                }

                return addCardViewModel;    
            }
        }

        internal static bool AuthorisationFailed { get; set; }

        /// <summary>
        /// Gets the checkout view model singleton instance.
        /// </summary>
        /// <value>
        /// The checkout view model.
        /// </value>
        internal static CheckoutViewModel CheckoutViewModel
        {
            get
            {
                // The static field is checked first and then the application state dictionary, so
                // after the app is reactivated the model stored in state is used before a new one
                // is built.
                if (null == checkoutViewModel)
                {
                    // Get the checkout model via dictionary if exists
                    object value;
                    if (PhoneApplicationService.Current.State.TryGetValue("CheckoutViewModel", out value))
                    {
                        // "as" yields null if the stored entry has another type, and that null
                        // falls through to creating a new model.
                        checkoutViewModel = value as CheckoutViewModel;
                    }

                    // Make sure that the checkout model not exists before creating new one.
                    if (null == checkoutViewModel)
                    {
                        checkoutViewModel = new CheckoutViewModel
                        {
                            ProductInfo = Kernel.ProductInfo,
                            PageTitle = Localization.OpeLocalizationStrings.PageTitle_Payment,
                            LoadingText = Localization.OpeLocalizationStrings.Loading_General,
                            PurchaseProductResponse = new PurchaseProductResponse { Result = General.PurchaseProductResult.Cancelled },
                            CurrentState = General.State.Loading,
                            UserName = Username,
                            SupportUrl = SupportUrl,
                            TermsUrl = TermsUrl,
                            PrivacyUrl = PrivacyUrl
                        };

                        // A handler is added only when a new model is built, not when one is
                        // restored from state, and nothing here ever removes it. The handler
                        // updates Kernel's URLs and the new model's TermsUrl and PrivacyUrl.
                        var model = checkoutViewModel;
                        UrlsRetrieved += (terms, privacy) => 
                        {
                            TermsUrl = terms;
                            PrivacyUrl = privacy;
                            model.TermsUrl = terms;
                            model.PrivacyUrl = privacy;
                        };
                    }

                    // SetupCommands runs on both the restored and the new instance, because
                    // command wiring is set up here rather than carried in the saved state.
                    checkoutViewModel.SetupCommands();

                    // Save to dictionary
                    PhoneApplicationService.Current.State["CheckoutViewModel"] = checkoutViewModel;
                }

                return checkoutViewModel;
            }
        }

        /// <summary>
        /// Gets the network information instance.
        /// </summary>
        /// <value>
        /// The network information instance.
        /// </value>
        internal static IDeviceNetworkInformation DeviceNetworkInformation { get; private set; }

        /// <summary>
        /// Gets the message box instance.
        /// </summary>
        /// <value>
        /// The message box instance.
        /// </value>
        internal static IMessageBox MessageBox { get; private set; }

        /// <summary>
        /// Gets the moneral navigation instance.
        /// </summary>
        /// <value>
        /// The navigation instance.
        /// </value>
        internal static INavigationModel Navigation { get; private set; }

        /// <summary>
        /// Gets the operator billing view model singleton instance.
        /// </summary>
        /// <value>
        /// The operator billing view model.
        /// </value>
        internal static OBCheckoutViewModel OBCheckoutViewModel
        {
            get 
            {
                // This follows the same restore-or-create pattern as CheckoutViewModel, using its
                // own state key.
                if (null == obCheckoutViewModel)
                {
                    // Get the checkout model via dictionary if exists
                    object value;
                    if (PhoneApplicationService.Current.State.TryGetValue("OBCheckoutViewModel", out value))
                    {
                        obCheckoutViewModel = value as OBCheckoutViewModel;
                    }

                    // Make sure that the checkout model not exists before creating new one.
                    if (null == obCheckoutViewModel)
                    {
                        obCheckoutViewModel = new OBCheckoutViewModel
                        {
                            ProductInfo = Kernel.ProductInfo,
                            PageTitle = Localization.OpeLocalizationStrings.PageTitle_Payment,
                            LoadingText = Localization.OpeLocalizationStrings.Loading_General,
                            PurchaseProductResponse = new PurchaseProductResponse { Result = General.PurchaseProductResult.Cancelled },
                            CurrentState = General.State.Loading,
                            UserName = Username,
                            SupportUrl = SupportUrl,
                            TermsUrl = TermsUrl,
                            PrivacyUrl = PrivacyUrl
                        };

                        // The same URL handler is added again here, so when both checkout models
                        // are built in one session, Kernel's URLs are assigned twice per
                        // retrieval. It updates this model's TermsUrl and PrivacyUrl too.
                        var model = obCheckoutViewModel;
                        UrlsRetrieved += (terms, privacy) =>
                        {
                            TermsUrl = terms;
                            PrivacyUrl = privacy;
                            model.TermsUrl = terms;
                            model.PrivacyUrl = privacy;
                        };
                    }

                    obCheckoutViewModel.SetupCommands();

                    // Save to dictionary
                    PhoneApplicationService.Current.State["OBCheckoutViewModel"] = obCheckoutViewModel;
                }

                return obCheckoutViewModel;
            }
        }

        /// <summary>
        /// Gets the ope.
        /// </summary>
        /// <value>
        /// The ope.
        /// </value>
        internal static IOpe Ope { get; private set; }

        /// <summary>
        /// Gets the privacy URL.
        /// </summary>
        /// <value>
        /// The privacy URL.
        /// </value>
        internal static string PrivacyUrl { get; private set; }

        /// <summary>
        /// Gets the current product information.
        /// </summary>
        /// <value>
        /// The product information.
        /// </value>
        internal static ProductInfo ProductInfo { get; private set; }

        /// <summary>
        /// Gets the subscription polling provider.
        /// </summary>
        /// <value>
        /// The subscription polling provider.
        /// </value>
        internal static ISubscriptionPollingProvider SubscriptionPollingProvider { get; private set; }

        /// <summary>
        /// Gets the current subscription transaction.
        /// </summary>
        /// <value>
        /// The current subscription transaction.
        /// </value>
        internal static SubscriptionTransaction SubscriptionTransaction { get; private set; }

        /// <summary>
        /// Gets the support URL.
        /// </summary>
        /// <value>
        /// The support URL.
        /// </value>
        internal static string SupportUrl { get; private set; }

        /// <summary>
        /// Gets the terms of service URL.
        /// </summary>
        /// <value>
        /// The terms URL.
        /// </value>
        internal static string TermsUrl { get; private set; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        internal static string Username { get; private set; }

        /// <summary>
        /// Initialises the specified ope.
        /// </summary>
        /// <param name="ope">The ope.</param>
        /// <param name="navigation">The moneral navigation.</param>
        /// <param name="messageBox">The message box.</param>
        /// <param name="deviceNetworkInformation">The device network information.</param>
        /// <param name="subscriptionPollingProvider">The subscription polling provider.</param>
        public static void Initialise(IOpe ope, INavigationModel navigation, IMessageBox messageBox, IDeviceNetworkInformation deviceNetworkInformation, ISubscriptionPollingProvider subscriptionPollingProvider)
        {  
            // This must run before InitialiseSession and RetryAuthorisation, because both read
            // Ope.SessionData.
            Ope = ope;
            Navigation = navigation;
            MessageBox = messageBox;
            DeviceNetworkInformation = deviceNetworkInformation;
            SubscriptionPollingProvider = subscriptionPollingProvider;
        }

        /// <summary>
        /// Initialises the session.
        /// </summary>
        /// <param name="productInfo">The product information.</param>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        public static void InitialiseSession(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction)
        {
            // Set the local purchase state
            checkoutViewModel = null;
            obCheckoutViewModel = null;
            addCardViewModel = null;
            PhoneApplicationService.Current.State.Remove("CheckoutViewModel");
            PhoneApplicationService.Current.State.Remove("OBCheckoutViewModel");
            
            AuthorisationFailed = false;
            ProductInfo = productInfo;
            SubscriptionTransaction = subscriptionTransaction;

            // ... and the global settings
            SsoIntegration sso = Ope.SessionData.SsoIntegration;

            // The user name falls back to Email when UserName is null or empty.
            Username = string.IsNullOrEmpty(sso.UserName) ? sso.Email : sso.UserName;
            SupportUrl = Ope.SessionData.OpeSettings.SupportUrl;

            // If either URL is still null, both are fetched asynchronously. Models built before
            // the fetch completes keep the null values they copied, except the checkout models,
            // which their handlers update.
            if (sso.TermsOfServiceUrl != null && sso.PrivacyPolicyUrl != null)
            {
                TermsUrl = sso.TermsOfServiceUrl;
                PrivacyUrl = sso.PrivacyPolicyUrl;
            }
            else
            {
                // A handler is added to the SSO object on every session start without being
                // removed, so repeated sessions on the same SsoIntegration stack up handlers.
                sso.UrlsRetrievedEvent += () =>
                    {
                        TermsUrl = sso.TermsOfServiceUrl;
                        PrivacyUrl = sso.PrivacyPolicyUrl;

                        if (null != Kernel.UrlsRetrieved)
                        {
                            Kernel.UrlsRetrieved(TermsUrl, PrivacyUrl);
                        }
                    };

                sso.RetrieveTermsAndPolicyUrls(Ope.SessionData.OpeSettings.Country, Ope.SessionData.OpeSettings.Language);
            }
        }

        /// <summary>
        /// Retries the authorisation.
        /// </summary>
        public static void RetryAuthorisation()
        {
            try
            {
                var sso = Ope.SessionData.SsoIntegration;

                // Reauthentication runs only when not signed in. Only InvalidOperationException
                // sets AuthorisationFailed; any other exception propagates to the caller.
                if (!sso.IsSignedIn())
                {
                    sso.ReAuth();
                }
            }
            catch (System.InvalidOperationException)
            {
                AuthorisationFailed = true;       
            }
        }
    }
}
