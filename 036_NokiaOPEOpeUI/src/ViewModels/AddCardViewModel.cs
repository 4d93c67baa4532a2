namespace Nokia.OPE.OpeUI.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models;
    using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
    using Nokia.OPE.OpeLib.RequestInfo;
    using Nokia.OPE.OpeUI.General;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;
    using Nokia.Utilities.Phone.Input;

    /// <summary>
    /// Add card: reads the card context (accepted cards, their rules, the user's addresses and
    /// country) from the service, checks the entered card with <see cref="ApcCard"/> and stores
    /// it. A stored card sends the user back to checkout, which lists the cards again.
    /// </summary>
    public class AddCardViewModel : BaseViewModel
    {
        private string acceptedCardsText;
        private bool brazilEditCpf;
        private CardContextError cardContextError;
        private bool cscHelpRequired;
        private string errorText;
        private bool isLoading;
        private bool isSaving;
        private bool nicknameHelpRequired;

        public AddCardViewModel()
        {
            this.Card = new ApcCard();
            this.ErrorTexts = new AddCardErrorTexts();
        }

        public ApcCard Card { get; private set; }

        public AddCardErrorTexts ErrorTexts { get; private set; }

        /// <summary>
        /// The card types the service accepts, from the card context.
        /// </summary>
        public PaymentMethods PaymentMethods { get; private set; }

        /// <summary>
        /// Set when the form is finished with (card stored or adding cancelled): the kernel then
        /// hands out a new, empty view model.
        /// </summary>
        public bool ClearCard { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public string AcceptedCardsText
        {
            get { return this.acceptedCardsText; }
            private set
            {
                if (value != this.acceptedCardsText)
                {
                    this.acceptedCardsText = value;
                    this.RaisePropertyChanged("AcceptedCardsText");
                }
            }
        }

        public CardContextError CardContextError
        {
            get { return this.cardContextError; }
            private set
            {
                if (value != this.cardContextError)
                {
                    this.cardContextError = value;
                    this.RaisePropertyChanged("CardContextError");
                }
            }
        }

        public string ErrorText
        {
            get { return this.errorText; }
            private set
            {
                if (value != this.errorText)
                {
                    this.errorText = value;
                    this.RaisePropertyChanged("ErrorText");
                }
            }
        }

        public bool IsLoading
        {
            get { return this.isLoading; }
            private set
            {
                if (value != this.isLoading)
                {
                    this.isLoading = value;
                    this.RaisePropertyChanged("IsLoading");
                }
            }
        }

        public bool IsSaving
        {
            get { return this.isSaving; }
            private set
            {
                if (value != this.isSaving)
                {
                    this.isSaving = value;
                    this.RaisePropertyChanged("IsSaving");
                }
            }
        }

        public bool IsBrazil
        {
            get { return this.Card.CountryCode == CountryCode.Brazil; }
        }

        public bool IsUnitedStates
        {
            get { return this.Card.CountryCode == CountryCode.UnitedStates; }
        }

        /// <summary>
        /// Brazil: the tax id (CPF) field is being edited.
        /// </summary>
        public bool BrazilEditCpf
        {
            get { return this.brazilEditCpf; }
            set
            {
                if (value != this.brazilEditCpf)
                {
                    this.brazilEditCpf = value;
                    this.RaisePropertyChanged("BrazilEditCpf");
                }
            }
        }

        /// <summary>
        /// The security code help is shown.
        /// </summary>
        public bool CscHelpRequired
        {
            get { return this.cscHelpRequired; }
            set
            {
                if (value != this.cscHelpRequired)
                {
                    this.cscHelpRequired = value;
                    this.RaisePropertyChanged("CscHelpRequired");
                }
            }
        }

        /// <summary>
        /// The nickname help is shown.
        /// </summary>
        public bool NicknameHelpRequired
        {
            get { return this.nicknameHelpRequired; }
            set
            {
                if (value != this.nicknameHelpRequired)
                {
                    this.nicknameHelpRequired = value;
                    this.RaisePropertyChanged("NicknameHelpRequired");
                }
            }
        }

        public void SetupCommands()
        {
            this.SaveCommand = new DelegateCommand(this.Save);
            this.CancelCommand = new DelegateCommand(this.DisplayCancelDialog);
        }

        /// <summary>
        /// Reads the card context the first time the form is shown.
        /// </summary>
        public void NavigatedTo()
        {
            if (this.PaymentMethods != null || this.IsLoading)
            {
                return;
            }

            this.IsLoading = true;
            Kernel.Ope.CardContextResponse += this.OnCardContextResponse;
            if (!Kernel.Ope.RequestCardContext(new CardContextRequestParams { RequestId = Guid.NewGuid().ToString() }))
            {
                Kernel.Ope.CardContextResponse -= this.OnCardContextResponse;
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// An empty form may be left at once; a started one asks first.
        /// </summary>
        public bool HandleBackButtonPress()
        {
            if (this.IsSaving)
            {
                return false;
            }

            var started = !string.IsNullOrEmpty(this.Card.CardNumber) || !string.IsNullOrEmpty(this.Card.CardHolderName)
                || !string.IsNullOrEmpty(this.Card.Csc) || !string.IsNullOrEmpty(this.Card.Nickname);
            if (!started)
            {
                this.ClearCard = true;
            }

            return !started;
        }

        /// <summary>
        /// Asks whether to stop adding the card; yes leaves the form and forgets what was entered.
        /// </summary>
        public void DisplayCancelDialog()
        {
            string[] buttons = { OpeLocalizationStrings.Button_Yes, OpeLocalizationStrings.Button_No };
            Kernel.MessageBox.BeginShow(
                OpeLocalizationStrings.APC_CancelDialog_Title,
                OpeLocalizationStrings.APC_CancelDialog_Text,
                buttons,
                0,
                ar =>
                {
                    if (Kernel.MessageBox.EndShow(ar) == 0)
                    {
                        this.ClearCard = true;
                        if (Kernel.Navigation.CanGoBack)
                        {
                            Kernel.Navigation.GoBack();
                        }
                    }
                });
        }

        private void OnCardContextResponse(CardContextResponse response, ResponseStatus status)
        {
            Kernel.Ope.CardContextResponse -= this.OnCardContextResponse;
            this.IsLoading = false;
            if (status != ResponseStatus.OK || response == null)
            {
                if (response != null && response.Result == CardContextResult.MaxCardCountReached)
                {
                    this.CardContextError = CardContextError.TooManyStoredCards;
                }
                else if (response != null && response.Result == CardContextResult.NoPaymentMethods)
                {
                    this.CardContextError = CardContextError.NoPaymentMethodsAvailable;
                }

                this.ErrorText = response != null && !string.IsNullOrEmpty(response.ErrorText) ? response.ErrorText : OpeLocalizationStrings.Error_General_Server_Text;
                return;
            }

            this.PaymentMethods = response.PaymentMethods;
            this.AcceptedCardsText = response.PaymentMethods.GetAcceptedCardsMessage();
            if (response.Configuration != null)
            {
                this.Card.CountryCode = response.Configuration.Country;
            }

            this.Card.PopulateBillingAddresses(response.CardBillingAddresses == null ? null : response.CardBillingAddresses.BillingAddressList);
            this.Card.PopulateBuyerAddress(response.BuyerAddress);
            this.RaisePropertyChanged("Card");
            this.RaisePropertyChanged("IsBrazil");
            this.RaisePropertyChanged("IsUnitedStates");
        }

        private void Save()
        {
            if (this.IsSaving || this.PaymentMethods == null)
            {
                return;
            }

            this.Card.CardNumberMatched(this.PaymentMethods);
            if (!this.Card.Valid())
            {
                this.ErrorTexts.Inline = OpeLocalizationStrings.APC_Error_Inline_SavingFailed;
                return;
            }

            this.ErrorTexts.Inline = null;
            this.IsSaving = true;
            Kernel.Ope.AddCardResponse += this.OnAddCardResponse;
            if (!Kernel.Ope.AddCard(new AddCardRequestParams { Card = this.Card.ToCard(), RequestId = Guid.NewGuid().ToString() }))
            {
                Kernel.Ope.AddCardResponse -= this.OnAddCardResponse;
                this.IsSaving = false;
            }
        }

        private void OnAddCardResponse(AddCardResponse response, ResponseStatus status)
        {
            Kernel.Ope.AddCardResponse -= this.OnAddCardResponse;
            this.IsSaving = false;
            if (status == ResponseStatus.OK && response != null && response.Result == AddCardResult.OK)
            {
                // Checkout lists the cards again, the new one among them.
                this.ClearCard = true;
                Kernel.CheckoutViewModel.CurrentState = General.State.Loading;
                if (Kernel.Navigation.CanGoBack)
                {
                    Kernel.Navigation.GoBack();
                }

                return;
            }

            var title = response != null && !string.IsNullOrEmpty(response.ErrorTitle) ? response.ErrorTitle : OpeLocalizationStrings.Error_General_Server_Title;
            var text = response != null && !string.IsNullOrEmpty(response.ErrorText) ? response.ErrorText : OpeLocalizationStrings.Error_General_Server_Text;
            Kernel.MessageBox.BeginShow(title, text, new[] { OpeLocalizationStrings.Button_Ok });
        }
    }
}
