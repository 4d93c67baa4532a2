namespace Nokia.OPE.OpeUI.ViewModels
{
    using System;
    using System.Globalization;
    using System.Windows.Input;
    using Microsoft.Phone.Shell;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeUI.General;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;
    using Nokia.Payments.Deprecated.Provider;
    using Nokia.Utilities.Phone.Input;

    /// <summary>
    /// What the card and operator billing checkout pages share: the product and account texts,
    /// the page state (loading, normal, full screen errors), the close, OK and try again commands,
    /// and reporting the outcome to the application that started the purchase.
    /// </summary>
    public abstract class CheckoutViewModelBase : BaseViewModel
    {
        private State currentState;
        private string errorText;
        private string errorTitle;
        private bool isBusy;
        private string loadingText;
        private string privacyUrl;
        private string termsUrl;

        public ProductInfo ProductInfo { get; set; }

        public string PageTitle { get; set; }

        public string UserName { get; set; }

        public string SupportUrl { get; set; }

        public PurchaseProductResponse PurchaseProductResponse { get; set; }

        /// <summary>
        /// Set by the security code page: the purchase goes on when the checkout page is shown again.
        /// </summary>
        public bool ContinuePurchase { get; set; }

        public string LoadingText
        {
            get { return this.loadingText; }
            set
            {
                if (value != this.loadingText)
                {
                    this.loadingText = value;
                    this.RaisePropertyChanged("LoadingText");
                }
            }
        }

        public string TermsUrl
        {
            get { return this.termsUrl; }
            set
            {
                if (value != this.termsUrl)
                {
                    this.termsUrl = value;
                    this.RaisePropertyChanged("TermsUrl");
                }
            }
        }

        public string PrivacyUrl
        {
            get { return this.privacyUrl; }
            set
            {
                if (value != this.privacyUrl)
                {
                    this.privacyUrl = value;
                    this.RaisePropertyChanged("PrivacyUrl");
                }
            }
        }

        public State CurrentState
        {
            get { return this.currentState; }
            set
            {
                if (value != this.currentState)
                {
                    this.currentState = value;
                    this.RaisePropertyChanged("CurrentState");
                }
            }
        }

        public string ErrorTitle
        {
            get { return this.errorTitle; }
            set
            {
                if (value != this.errorTitle)
                {
                    this.errorTitle = value;
                    this.RaisePropertyChanged("ErrorTitle");
                }
            }
        }

        public string ErrorText
        {
            get { return this.errorText; }
            set
            {
                if (value != this.errorText)
                {
                    this.errorText = value;
                    this.RaisePropertyChanged("ErrorText");
                }
            }
        }

        /// <summary>
        /// True while a purchase request is with the service.
        /// </summary>
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                if (value != this.isBusy)
                {
                    this.isBusy = value;
                    this.RaisePropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// The product's title and price, e.g. "Album - 9.99 EUR".
        /// </summary>
        public string ProductText
        {
            get
            {
                if (this.ProductInfo == null)
                {
                    return null;
                }

                return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.ProductInfo.Title, this.PriceText);
            }
        }

        public string PriceText
        {
            get
            {
                if (this.ProductInfo == null)
                {
                    return null;
                }

                return string.IsNullOrEmpty(this.ProductInfo.CurrencyFormat)
                    ? string.Format(CultureInfo.CurrentCulture, "{0:0.00} {1}", this.ProductInfo.Price, this.ProductInfo.CurrencyCode)
                    : this.ProductInfo.Price.ToString(this.ProductInfo.CurrencyFormat, CultureInfo.CurrentCulture);
            }
        }

        public ICommand CloseCommand { get; private set; }

        public ICommand OkCommand { get; private set; }

        public ICommand TryAgainCommand { get; private set; }

        public ICommand PurchaseCommand { get; private set; }

        /// <summary>
        /// Commands are not kept with the saved view model, so the kernel sets them up again on every
        /// instance it hands out.
        /// </summary>
        public virtual void SetupCommands()
        {
            this.CloseCommand = new DelegateCommand(this.Close);
            this.OkCommand = new DelegateCommand(this.Close);
            this.TryAgainCommand = new DelegateCommand(this.TryAgain);
            this.PurchaseCommand = new DelegateCommand(this.PurchaseProduct);
        }

        /// <summary>
        /// While loading or buying the back key is ignored; on an error page or the checkout itself
        /// it leaves the checkout and reports the outcome (cancelled unless it failed).
        /// </summary>
        public CheckoutBackHandlerResult HandleBackButtonPress()
        {
            if (this.CurrentState == State.Loading || this.IsBusy)
            {
                return CheckoutBackHandlerResult.Cancel;
            }

            return CheckoutBackHandlerResult.GoBackAndNotify;
        }

        /// <summary>
        /// Reports the outcome to the application through the OpeUI instance that started the
        /// purchase.
        /// </summary>
        public void NotifyParentApplication()
        {
            object value;
            if (PhoneApplicationService.Current.State.TryGetValue("OpeUI", out value))
            {
                var opeUi = value as OpeUI;
                if (opeUi != null)
                {
                    opeUi.NotifyParent(this.PurchaseProductResponse ?? new PurchaseProductResponse { Result = PurchaseProductResult.Cancelled });
                }
            }
        }

        public abstract void NavigatedTo();

        public abstract void PurchaseProduct();

        /// <summary>
        /// Shows the service's own error texts when it gave them, the general texts otherwise.
        /// </summary>
        protected void ShowError(State errorState, ResponseStatus status, string serviceTitle, string serviceText)
        {
            switch (status)
            {
                case ResponseStatus.HttpConnectionError:
                    this.ErrorTitle = OpeLocalizationStrings.Error_General_Connection_Title;
                    this.ErrorText = OpeLocalizationStrings.Error_General_Connection_Text;
                    break;
                case ResponseStatus.SsoAuthError:
                    this.ErrorTitle = OpeLocalizationStrings.Error_General_SessionExpired_Title;
                    this.ErrorText = OpeLocalizationStrings.Error_General_SessionExpired_Text;
                    break;
                default:
                    this.ErrorTitle = string.IsNullOrEmpty(serviceTitle) ? OpeLocalizationStrings.Error_General_Server_Title : serviceTitle;
                    this.ErrorText = string.IsNullOrEmpty(serviceText) ? OpeLocalizationStrings.Error_General_Server_Text : serviceText;
                    break;
            }

            this.CurrentState = errorState;
        }

        /// <summary>
        /// Leaves the checkout: the outcome so far (cancelled unless set) goes to the application and
        /// the page goes back.
        /// </summary>
        protected void Close()
        {
            this.NotifyParentApplication();
            if (Kernel.Navigation.CanGoBack)
            {
                Kernel.Navigation.GoBack();
            }
        }

        protected void Complete(PurchaseProductResponse response)
        {
            this.PurchaseProductResponse = response;
            this.IsBusy = false;
            this.Close();
        }

        protected abstract void TryAgain();

        protected static CurrencyCode ParseCurrency(string currencyCode)
        {
            return (CurrencyCode)Enum.Parse(typeof(CurrencyCode), currencyCode, true);
        }
    }
}
