/*
 * Runs one purchase from session start to a result for the caller. Process stores the instance in
 * phone application state, resets Kernel's per-purchase state, subscribes to the
 * purchase-information response and requests it. The handler then picks a view: an operator
 * billing method matching the product's tax flag, currency and price leads to an optional
 * authentication test or straight to the operator billing checkout, and otherwise to the card
 * checkout. A failed request shows a message box and, once it is dismissed, reports failure
 * through NotifyParent. NotifyParent clears cached view models and maps the result to a
 * PaymentStatus for StatusChanged subscribers.
 */
namespace Nokia.OPE.OpeUI
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using Microsoft.Phone.Shell;
    using Nokia.OPE.OpeLib;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models;
    using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
    using Nokia.OPE.OpeLib.Models.DataTypes.Catalog;
    using Nokia.OPE.OpeLib.RequestInfo;
    using Nokia.OPE.OpeLib.Utilities;
    using Nokia.OPE.OpeUI;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;
    using Nokia.Payments.Deprecated.Provider;
    using PaymentStatus = Nokia.Payments.Deprecated.Provider.PaymentStatus;
    using Nokia.Payments.Deprecated.Subscription;
    using Nokia.OPE.OpeUI.ViewModels;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Navigation;
    using Nokia.Utilities.Phone.Notification;
    using System.Windows.Controls;

    /// <summary>
    /// Entry point for the System.OperatorPaymentEngine.OperatorUI library
    /// </summary>
    [DataContract(Name = "Nokia.OPE.OpeUI", Namespace = "http://www.vendor.example/opeui/", IsReference = true)]
    public class OpeUI : IOpeUI
    {
        private readonly IMessageBox messageBox;
        private readonly INavigationModel navigation;
        private readonly IOpe ope;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpeUI" /> class.
        /// </summary>
        /// <param name="ope">The ope.</param>
        /// <param name="navigation">The moneral navigation.</param>
        /// <param name="messageBox">The message box.</param>
        public OpeUI(IOpe ope, INavigationModel navigation, IMessageBox messageBox,
            IDeviceNetworkInformation deviceNetworkInformation,
            ISubscriptionPollingProvider subscriptionPollingProvider)
        {
            this.ope = ope;
            this.navigation = navigation;
            this.messageBox = messageBox;
            // Kernel keeps these references in static properties, so view models can reach them;
            // constructing a second OpeUI replaces the values the first one set.
            Kernel.Initialise(ope, navigation, messageBox, deviceNetworkInformation, subscriptionPollingProvider);
        }

        /// <summary>
        /// Raised only from NotifyParent and only when something is subscribed; in the failure path
        /// below it runs on a thread pool thread, not the caller's thread.
        /// </summary>
        public event PaymentResponseDelegate StatusChanged;

        /// <summary>
        /// Processes the payment with given product info and subscription transaction
        /// </summary>
        /// <param name="productInfo">The product info.</param>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        public void Process(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction)
        {
            // Stored under the key "OpeUI", replacing any instance saved by an earlier Process
            // call.
            PhoneApplicationService.Current.State["OpeUI"] = this;
            // Must run before the request: it drops the previous purchase's view models and sets
            // Kernel.ProductInfo, which GetOperatorBillingPaymentMethod reads when the response
            // arrives.
            Kernel.InitialiseSession(productInfo, subscriptionTransaction);
            // Subscribed before the request so a response raised before the call returns is still
            // handled; the handler unsubscribes itself, so each Process call handles exactly one
            // response.
            ope.PurchaseInformationResponse += OpeInstancePurchaseInformationResponse;
            ope.RequestPurchaseInformation(new PurchaseInformationRequestParams
                {
                    CreateNewSession = true,
                    IsSubscription = productInfo.IsSubscription
                });
        }

        internal void NotifyParent(Models.PurchaseProductResponse purchaseProductResponse)
        {
            // Runs whether or not anyone listens. Only the state dictionary is cleared; Kernel's
            // static view model fields stay set until the next InitialiseSession, so
            // Kernel.CheckoutViewModel still returns the cached instance.
            ClearViewModels();
            if (this.StatusChanged != null)
            {
                PaymentResponse response = new PaymentResponse { Response = purchaseProductResponse, PaymentProductId = Kernel.ProductInfo.PaymentProductId };

                // Completed and Cancelled map one to one; the three failure results all collapse
                // to Failed, so an SSO error is not distinguishable through Status. A result not
                // listed leaves Status at its default value.
                switch (purchaseProductResponse.Result)
                {
                    case Nokia.OPE.OpeUI.General.PurchaseProductResult.Completed:
                        response.Status = PaymentStatus.Completed;
                        break;
                    case Nokia.OPE.OpeUI.General.PurchaseProductResult.Cancelled:
                        response.Status = PaymentStatus.Cancelled;
                        break; 
                    case Nokia.OPE.OpeUI.General.PurchaseProductResult.Failed:
                    case Nokia.OPE.OpeUI.General.PurchaseProductResult.MissingRequiredParameters:
                    case Nokia.OPE.OpeUI.General.PurchaseProductResult.SsoAuthenticationError:
                        response.Status = PaymentStatus.Failed;
                        break;
                }

                StatusChanged(response);
            }
        }

        private static void ClearViewModels()
        {
            // clear cached view models
            PhoneApplicationService.Current.State.Remove("CheckoutViewModel");
            PhoneApplicationService.Current.State.Remove("OBCheckoutViewModel");
            PhoneApplicationService.Current.State.Remove("CSCViewModel");
        }

        /// <summary>
        /// Only an explicit true for SupportsAuthenticationTest triggers the test; a missing
        /// transaction or a null flag is treated as not supported and goes straight to operator
        /// billing.
        /// </summary>
        private void CheckAuthenticationTest(NpsPaymentMethodInformation paymentMethod)
        {
            if (paymentMethod.Transaction != null
                && paymentMethod.Transaction.SupportsAuthenticationTest != null
                && paymentMethod.Transaction.SupportsAuthenticationTest.Value)
            {
                if (!String.IsNullOrEmpty(paymentMethod.Transaction.AuthenticationTestUrl))
                {
                    Logger.GetInstance().AddEntry("OPE requires auth test call for operator billing", "OpeUI-> ");
                    // The request result arrives in OnAuthenticationTestComplete, which chooses
                    // the view, so nothing navigates here.
                    DirectWapRequest.Execute(paymentMethod.Transaction.AuthenticationTestUrl, OnAuthenticationTestComplete);
                }
                else
                {
                    // just log the below 
                    Logger.GetInstance().AddEntry("OPE requires auth test call but URL is null or empty", "OpeUI-> ");
                    // we navigate to Card acceptor page here. There is no other option.
                    this.navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml");
                }
            }
            else
            {
                // Since we don't need to do auth test, we can navigate to OB UI directly.
                this.navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/OBCheckoutView.xaml");
            }
        }

        /// <summary>
        /// Returns the operator billing method only if it can charge this product's price. Only the
        /// first method with the OperatorBilling category is checked, so if that one fails the
        /// checks the result is null even when a later one would fit.
        /// </summary>
        private NpsPaymentMethodInformation GetOperatorBillingPaymentMethod(PurchaseInformationResponse response)
        {
            if (Kernel.ProductInfo != null && response.PaymentMethodInformations != null)
            {
                // Get operator billing payment method related to product and carrier
                NpsPaymentMethodInformation paymentMethod = response.PaymentMethodInformations
                    .FirstOrDefault(x => x.Category != null && x.Category.Value == PaymentMethodCategory.OperatorBilling);

                // TaxesIncluded must be present and equal the product's PriceIncludesTax; a method
                // quoting tax-exclusive amounts for a tax-inclusive price is rejected.
                if (paymentMethod != null
                    && paymentMethod.AuthorizationAmounts != null
                    && paymentMethod.AuthorizationAmounts.TaxesIncluded != null
                    && paymentMethod.AuthorizationAmounts.TaxesIncluded == Kernel.ProductInfo.PriceIncludesTax
                    && paymentMethod.AuthorizationAmounts.CurrencyAmounts != null)
                {
                    // Codes compare case-insensitively, so a product code "eur" matches an amount
                    // list in EUR; only the first matching currency entry is used.
                    NpsCurrencyAmounts currency = paymentMethod.AuthorizationAmounts.CurrencyAmounts.FirstOrDefault(x => string.Equals(x.CurrencyCode.ToString(), Kernel.ProductInfo.CurrencyCode, StringComparison.OrdinalIgnoreCase));
                    // An exact listed amount wins first. For example, Price 0.99 with AmountList
                    // {0.99, 1.99} matches; otherwise a range check applies, so with Minimum 0.50
                    // and Maximum 5.00 a price of 0.99 matches, and both bounds are inclusive.
                    if (currency != null && currency.AmountList != null
                        && currency.AmountList.Any(x => x.Value == (decimal)Kernel.ProductInfo.Price))
                    {
                        return paymentMethod;
                    }
                    else if (currency != null
                        && currency.Maximum != null
                        && currency.Minimum != null
                        && (decimal)Kernel.ProductInfo.Price <= currency.Maximum.Value
                        && (decimal)Kernel.ProductInfo.Price >= currency.Minimum.Value)
                    {
                        return paymentMethod;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Navigation is queued through the dispatcher with BeginInvoke so it runs on the UI
        /// thread. An exception or any status other than 200 leads to the card checkout; 200 OK
        /// leads to operator billing.
        /// </summary>
        private void OnAuthenticationTestComplete(HttpStatusCode? statusCode, Exception ex)
        {
            if (ex != null)
            {
                // IF exception occurs due to any reason, we will navigate to Card acceptor UI.
                Logger.GetInstance().AddEntry(String.Format("Auth test URL returned exception: {0}", ex.Message), "OpeUI-> ");
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml");
                });
            }

            if (statusCode != null)
            {
                switch (statusCode.Value)
                {
                    case HttpStatusCode.OK:
                        // Success case - 200 OK
                        Logger.GetInstance().AddEntry("Auth test URL returned 200 OK", "OpeUI-> ");
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/OBCheckoutView.xaml");
                        });
                        break;
                    default:
                        // If status Code is other than 200 OK, we will navigate to Card acceptor UI.
                        Logger.GetInstance().AddEntry(String.Format("Auth test URL returned {0} {1}", (int)statusCode.Value,
                        statusCode.Value.ToString()), "OpeUI-> ");
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml");
                        });
                        break;
                }
            }
        }

        private void OpeInstancePurchaseInformationResponse(PurchaseInformationResponse response, ResponseStatus status)
        {
            // Removed first so a later Process call starts with a single fresh subscription and
            // this handler never runs for another call's response.
            ope.PurchaseInformationResponse -= OpeInstancePurchaseInformationResponse;

            switch (status)
            {
                case ResponseStatus.OK:

                    // Get the operator billing payment method to which the authentication test belongs
                    // and do authentication test for it
                    NpsPaymentMethodInformation paymentMethod = null;
                    try
                    {
                        // Needs Kernel.ProductInfo from InitialiseSession; without it the method
                        // returns null and the card checkout is shown.
                        paymentMethod = GetOperatorBillingPaymentMethod(response);
                        
                        if (null != paymentMethod)
                        {
                            CheckAuthenticationTest(paymentMethod);
                        }
                        else
                        {
                            // We don't have Operator Billing
                            this.navigation.NavigateTo("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml");
                        }
                    }
                    catch (InvalidOperationException)
                    {
                      
                    }
                    break;
                // Any non-OK status lands here. The defaults give a general server error with a
                // Failed result, and the inner switch replaces only what differs for known
                // statuses.
                default:
                    string[] buttons = { OpeLocalizationStrings.Button_Close };
                    string title = OpeLocalizationStrings.Error_General_Server_Title;
                    string text = OpeLocalizationStrings.Error_General_Server_Text;
                    //DEFAULT VALUE
                    Models.PurchaseProductResponse result = new Models.PurchaseProductResponse
                                {
                                    Result = Nokia.OPE.OpeUI.General.PurchaseProductResult.Failed
                                };

                    switch (status)
                    {
                        // A connection error changes only the message; the result stays Failed.
                        case ResponseStatus.HttpConnectionError:
                            title = OpeLocalizationStrings.Error_General_Connection_Title;
                            text = OpeLocalizationStrings.Error_General_Connection_Text;
                            break;
                        case ResponseStatus.SsoAuthError:
                            title = OpeLocalizationStrings.Error_General_SessionExpired_Title;
                            text = OpeLocalizationStrings.Error_General_SessionExpired_Text;
                            // Becomes SsoAuthenticationError, which NotifyParent still reports as
                            // PaymentStatus.Failed.
                            result = new Models.PurchaseProductResponse
                                {
                                    Result = Nokia.OPE.OpeUI.General.PurchaseProductResult.SsoAuthenticationError
                                };
                            break;
                        case ResponseStatus.OpeError:
                            // Uses the title and text carried in the server response, with the
                            // default Failed result.
                            title = response.ErrorTitle;
                            text = response.ErrorText;
                            break;
                    }

                    // One Close button at index 0. NotifyParent runs only after the box is
                    // dismissed, and it is queued on the thread pool, so StatusChanged handlers
                    // must not assume the UI thread.
                    this.messageBox.BeginShow(title, text, buttons, 0, ar =>
                                                                           {
                                                                               ThreadPool.QueueUserWorkItem(
                                                                                   o =>
                                                                                       {
                                                                                           NotifyParent(result);
                                                                                       });
                                                                           }, null);
                    break;
            }
        }
    }
}
