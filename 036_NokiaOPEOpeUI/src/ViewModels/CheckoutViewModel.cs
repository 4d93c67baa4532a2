namespace Nokia.OPE.OpeUI.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models;
    using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
    using Nokia.OPE.OpeLib.RequestInfo;
    using Nokia.OPE.OpeUI.General;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;
    using Nokia.OPE.OpeUI.Views;
    using Nokia.Utilities.Phone.Input;

    /// <summary>
    /// Card checkout: lists the user's stored cards, buys the product with the selected card (asking
    /// for its security code first when the card needs one) and offers adding or deleting a card.
    /// A user without stored cards is sent to add one.
    /// </summary>
    public class CheckoutViewModel : CheckoutViewModelBase
    {
        private bool instrumentsLoaded;
        private CheckoutInstrument selectedInstrument;

        public CheckoutViewModel()
        {
            this.Instruments = new ObservableCollection<CheckoutInstrument>();
        }

        public ObservableCollection<CheckoutInstrument> Instruments { get; private set; }

        public CheckoutInstrument SelectedInstrument
        {
            get { return this.selectedInstrument; }
            set
            {
                if (value != this.selectedInstrument)
                {
                    this.selectedInstrument = value;
                    this.RaisePropertyChanged("SelectedInstrument");
                }
            }
        }

        /// <summary>
        /// The card's context menu while it is open (delete card).
        /// </summary>
        public ContextMenu CheckoutContextMenu { get; set; }

        public ICommand AddCardCommand { get; private set; }

        public ICommand DeleteCardCommand { get; private set; }

        public override void SetupCommands()
        {
            base.SetupCommands();
            this.AddCardCommand = new DelegateCommand(() => Kernel.Navigation.NavigateTo(ViewUri.AddCard));
            this.DeleteCardCommand = new DelegateCommand<CheckoutInstrument>(this.DeleteCard);
        }

        /// <summary>
        /// Loads the stored cards the first time the page is shown, and again after a card was added
        /// (the add card page sets the state back to loading).
        /// </summary>
        public override void NavigatedTo()
        {
            if (this.CurrentState == State.Loading || !this.instrumentsLoaded)
            {
                this.LoadInstruments();
            }
            else if (!this.Instruments.Any())
            {
                // Back from adding a card without adding one: nothing to pay with, so the
                // checkout ends as cancelled.
                this.Close();
            }
        }

        /// <summary>
        /// Buys the product with the selected card. A card that needs its security code for
        /// authorization goes to the security code page first, which comes back here with
        /// ContinuePurchase set.
        /// </summary>
        public override void PurchaseProduct()
        {
            var instrument = this.SelectedInstrument;
            if (instrument == null || this.IsBusy)
            {
                return;
            }

            if (instrument.AuthorizationRequiresCSC && string.IsNullOrEmpty(instrument.CSC))
            {
                var cscViewModel = new CSCViewModel { SelectedInstrument = instrument.GetCopy() };
                cscViewModel.Init();
                PhoneApplicationService.Current.State[Utils.CscVm] = cscViewModel;
                Kernel.Navigation.NavigateTo(ViewUri.Csc);
                return;
            }

            this.IsBusy = true;
            this.LoadingText = OpeLocalizationStrings.Loading_Paying;
            Kernel.Ope.AuthorizePurchaseResponse += this.OnAuthorizePurchaseResponse;
            var started = Kernel.Ope.RequestAuthorizePurchase(new PurchaseAuthorizationRequestParams
            {
                StoredInstrumentId = instrument.Id,
                CardSecurityCode = instrument.CSC,
                ProductId = this.ProductInfo.PaymentProductId,
                Price = (decimal)this.ProductInfo.Price,
                PriceIncludesTax = this.ProductInfo.PriceIncludesTax,
                CurrencyCode = ParseCurrency(this.ProductInfo.CurrencyCode)
            });
            if (!started)
            {
                Kernel.Ope.AuthorizePurchaseResponse -= this.OnAuthorizePurchaseResponse;
                this.IsBusy = false;
            }
        }

        protected override void TryAgain()
        {
            this.LoadInstruments();
        }

        private void LoadInstruments()
        {
            this.CurrentState = State.Loading;
            Kernel.Ope.PurchaseInformationResponse += this.OnPurchaseInformationResponse;
            if (!Kernel.Ope.RequestPurchaseInformation(new PurchaseInformationRequestParams
                {
                    CreateNewSession = false,
                    IsSubscription = this.ProductInfo != null && this.ProductInfo.IsSubscription
                }))
            {
                Kernel.Ope.PurchaseInformationResponse -= this.OnPurchaseInformationResponse;
            }
        }

        private void OnPurchaseInformationResponse(PurchaseInformationResponse response, ResponseStatus status)
        {
            Kernel.Ope.PurchaseInformationResponse -= this.OnPurchaseInformationResponse;
            if (status != ResponseStatus.OK || response == null)
            {
                this.ShowError(State.FullscreenTransientError, status, response == null ? null : response.ErrorTitle, response == null ? null : response.ErrorText);
                return;
            }

            this.Instruments.Clear();
            var methods = response.PaymentMethodInformations ?? Enumerable.Empty<NpsPaymentMethodInformation>().ToList();
            foreach (var stored in (response.StoredInstruments ?? Enumerable.Empty<OpeLib.Models.DataTypes.OPE.StoredInstrument>().ToList())
                         .Where(s => s.Category == PaymentMethodCategory.CreditCard && s.Disabled != true))
            {
                var method = methods.FirstOrDefault(m => m.Type == stored.Type);
                this.Instruments.Add(ToCheckoutInstrument(stored, method));
            }

            this.instrumentsLoaded = true;
            if (!this.Instruments.Any())
            {
                // Nothing to pay with: the user adds a card first and comes back to this page.
                this.CurrentState = State.Normal;
                Kernel.Navigation.NavigateTo(ViewUri.AddCard);
                return;
            }

            this.SelectedInstrument = this.Instruments.FirstOrDefault(i => i.Id == (this.SelectedInstrument == null ? null : this.SelectedInstrument.Id))
                ?? this.Instruments.First();
            this.CurrentState = State.Normal;
        }

        private void OnAuthorizePurchaseResponse(PurchaseAuthorizationResponse response, ResponseStatus status)
        {
            Kernel.Ope.AuthorizePurchaseResponse -= this.OnAuthorizePurchaseResponse;
            this.IsBusy = false;
            if (status == ResponseStatus.OK && response != null && response.Result == PurchaseAuthorizationResult.OK)
            {
                var product = response.Products == null || response.Products.Product == null ? null : response.Products.Product.FirstOrDefault();
                this.Complete(new PurchaseProductResponse
                {
                    Result = PurchaseProductResult.Completed,
                    TransactionId = response.Authorization == null ? null : response.Authorization.TransactionId,
                    DeliveryInformation = product == null ? null : product.DeliveryInformation
                });
                return;
            }

            // The security code entered for this attempt is not kept for the next one.
            if (this.SelectedInstrument != null)
            {
                this.SelectedInstrument.CSC = null;
            }

            this.PurchaseProductResponse = new PurchaseProductResponse
            {
                Result = status == ResponseStatus.SsoAuthError ? PurchaseProductResult.SsoAuthenticationError : PurchaseProductResult.Failed
            };
            this.ShowError(State.FullscreenNonTransientError, status, response == null ? null : response.ErrorTitle, response == null ? null : response.ErrorText);
        }

        private void DeleteCard(CheckoutInstrument instrument)
        {
            instrument = instrument ?? this.SelectedInstrument;
            if (instrument == null)
            {
                return;
            }

            instrument.Deleted += this.OnInstrumentDeleted;
            instrument.Delete();
        }

        private void OnInstrumentDeleted(CheckoutInstrument instrument)
        {
            instrument.Deleted -= this.OnInstrumentDeleted;
            // A delete that failed has already cleared IsDeleting and told the user why.
            if (instrument.IsDeleting)
            {
                instrument.IsDeleting = false;
                this.LoadInstruments();
            }
        }

        private static CheckoutInstrument ToCheckoutInstrument(OpeLib.Models.DataTypes.OPE.StoredInstrument stored, NpsPaymentMethodInformation method)
        {
            var instrument = new CheckoutInstrument
            {
                Id = stored.Id,
                Nickname = stored.NickName,
                MaskedNumber = stored.Detail,
                Type = stored.Type,
                ErrorTitle = stored.ErrorTitle,
                ErrorText = stored.ErrorText
            };

            var transaction = method == null ? null : method.Transaction;
            if (transaction != null)
            {
                instrument.AuthorizationRequiresCSC = transaction.AuthorizationRequiresCsc == true;
                var csc = transaction.Validation == null ? null : transaction.Validation.CSC;
                if (csc != null)
                {
                    instrument.Validation = new InstrumentValidation
                    {
                        Csc = new CardCode
                        {
                            Min = csc.Min ?? 0,
                            Max = csc.Max ?? 0,
                            Location = csc.CardCodeLocation ?? CardCodeLocation.Back
                        }
                    };
                }
            }

            return instrument;
        }
    }
}
