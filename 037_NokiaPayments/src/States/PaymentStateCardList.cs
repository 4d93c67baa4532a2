using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Payments.Commands;
using Nokia.Payments.PaymentService;
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    /// <summary>
    /// State which holds a list of the users Payment Instruments. PaymentInstruments are bound to the UI
    /// on a state by state basis. So when moving from the card list to the payment in progress, the
    /// UI doesn't know anything about the PaymentInstruments.
    /// </summary>
    /// <remarks>
    /// States are immutable by design. The only entity which can change the state is the factory which
    /// is responsible for building new states. These states data members (with the exception of TaskCompletionSource)
    /// are private, with publically accessible getters. This guarantees immutability of the class.
    /// </remarks>
    public sealed class PaymentStateCardList : PaymentStateBase
    {
        CreditCard _selectedCard;
        string _cardCsc;
        bool? _cardCscError;

        // By default, only validate the CSC once the user has entered the minimum amount of characters.
        // After they have entered the minimum amount, each time they modify the text we validate.
        bool _cscValidationEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public PaymentStateCardList()
        {
            Cards = new ObservableCollection<IPaymentInstrument>();
        }

        /// <summary>
        /// Gets the name of the State
        /// </summary>
        public override string Name
        {
            get { return "PaymentStateCardList"; }
        }

        /// <summary>
        /// The users payment instruments (cards)
        /// </summary>
        public ObservableCollection<IPaymentInstrument> Cards { get; private set; }

        /// <summary>
        /// Currently selected card
        /// </summary>
        public CreditCard SelectedCard
        {
            get { return _selectedCard; }
            private set { SetProperty(ref _selectedCard, value); }
        }

        /// <summary>
        /// Security code of selected card
        /// </summary>
        public string CardCsc
        {
            get { return _cardCsc; }

            set
            {
                // Runs before SetProperty so the error flag and the card's code are already
                // updated when the text change is raised.
                CheckCsc(value);
                SetProperty(ref _cardCsc, value);
            }
        }

        /// <summary>
        /// Whether the cards security code has an error
        /// </summary>
        public bool CardCscError
        {
            // A null flag (never validated) reads as no error, so the UI shows nothing until
            // validation starts.
            get { return _cardCscError.HasValue && _cardCscError.Value; }
            set { SetProperty(ref _cardCscError, value, "CardCscError"); }
        }

        /// <summary>
        /// Hooks into the change state function of payment instruments
        /// </summary>
        void HookInToChangeStateOfCard()
        {
            // The cast in the loop assumes every instrument is a CreditCard and throws otherwise.
            foreach (CreditCard item in Cards)
            {
                item.PropertyChanged += PaymentInstrumentPropertyChanged;
            }
        }

        /// <summary>
        /// unHooks in to change state function of payment instruments
        /// </summary>
        void UnHookInToChangeStateOfCard()
        {
            foreach (CreditCard item in Cards)
            {
                item.PropertyChanged -= PaymentInstrumentPropertyChanged;
            }
        }

        /// <summary>
        /// PaymentInstrumentPropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyChangedEventArgs"></param>
        void PaymentInstrumentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any card property change can affect CanPrimaryCommand, so the command is re-queried
            // every time.
            PrimaryCommand.RaiseCanExecuteChanged();

            if (propertyChangedEventArgs.PropertyName == "Default")
            {
                var card = sender as CreditCard;

                // Only a card becoming default changes the selection; clearing Default leaves the
                // current selection in place.
                if (card != null && card.Default && card != SelectedCard)
                {
                    SelectedCard = sender as CreditCard;
                    SetProperty(ref _cardCscError, null, "CardCscError");
                    PrimaryCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Execute the state
        /// </summary>
        /// <returns></returns>
        public async override Task<IPaymentState> ExecuteAsync()
        {
            try
            {                
                HookInToChangeStateOfCard();
                // Set the default card to selected
                SelectedCard = (Cards.OfType<CreditCard>().FirstOrDefault(c => c.Default));
                // The state stays here until a command sets a result or cancels; the card handlers
                // stay attached for the whole wait.
                await TaskCompletionSource.Task;     // will throw TaskCancelledException on Cancel
                // Handlers are detached only on the success path; after a cancellation the cards
                // keep their PropertyChanged subscription to this state.
                UnHookInToChangeStateOfCard();
                return (TaskCompletionSource.Task.Result);
            }
            catch (TaskCanceledException)
            {
                // Only a cancel of this state's own completion source (Cancel, or Primary with an
                // invalid card) ends the state with null; any other cancellation falls through to
                // the generic failure state.
                if (TaskCompletionSource.Task.IsCanceled)   // TaskCancelledException doesn't tell us if that's because our TCS.SetCanceled or a user's Task.Cancel 
                { 
                    return null; 
                }
            }
            return (PaymentStateFactory.Create<PaymentStateGenericFailure>());
        }

        /// <summary>
        /// PrimaryCommand
        /// </summary>
        protected override void OnPrimaryCommand()
        {
            // Create the next state
            if (CardIsValid())
            {
                var nextState = PaymentStateFactory.Create<PaymentStatePaymentInProgress>();
                nextState.CreditCard = SelectedCard;

                // Move the state forward
                TaskCompletionSource.SetResult(nextState);
            }
            else
                TaskCompletionSource.SetCanceled();
        }

        /// <summary>
        /// CanPrimaryCommand
        /// </summary>
        /// <returns></returns>
        protected override bool CanPrimaryCommand()
        {
            // The cast throws if Cards holds any instrument that is not a CreditCard; at least one
            // default card is required as well as a valid selection.
            return (Cards.Count(x => ((CreditCard)x).Default) > 0 && CardIsValid());
        }

        /// <summary>
        /// CancelCommand
        /// </summary>
        protected override void OnCancelCommand()
        {
            TaskCompletionSource.SetCanceled();
        }

        /// <summary>
        /// CanCancelCommand.
        /// </summary>
        /// <returns></returns>
        protected override bool CanCancelCommand()
        {
            return true;
        }

        /// <summary>
        /// SecondaryCommand
        /// </summary>
        protected override void OnSecondaryCommand()
        {
            // Skip OnDelete since 'Add new card' should provide an additional card, not a single updated one
            var nextState = PaymentStateFactory.Create<PaymentStateValidationRulesInitialise>();
            // Tells the next state the user already has cards, so adding one extends the list
            // rather than replacing it.
            nextState.UserHasExistingCards = true;
            TaskCompletionSource.SetResult(nextState);
        }

        /// <summary>
        /// CanSecondaryCommand
        /// </summary>
        /// <returns></returns>
        protected override bool CanSecondaryCommand()
        {
            // Add new card is always possible.
            return true;
        }

        /// <summary>
        /// CheckCsc
        /// </summary>
        /// <param name="value"></param>
        void CheckCsc(string value)
        {
            // Validation switches on once the text first reaches the minimum length and never
            // switches off again, so deleting characters afterwards still shows an error.
            if (value != null && SelectedCard != null && value.Length >= SelectedCard.ValidationRules.CscMinLength)
                _cscValidationEnabled = true;

            if (_cscValidationEnabled && SelectedCard != null)
            {
                // The code is copied onto the card itself because ValidateCsc reads it from the
                // card, not from this state.
                SelectedCard.SecurityCode = value;

                // Before validation is enabled the error flag stays null, which CardIsValid treats
                // as not yet valid.
                CardCscError = SelectedCard.ValidationRules.ValidateCsc(SelectedCard) != ValidationResult.Ok;
            }
        }

        /// <summary>
        /// CardIsValid
        /// </summary>
        /// <returns></returns>
        bool CardIsValid()
        {
            if (SelectedCard != null)
            {
                if (SelectedCard.RequiresCsc)
                {
                    // Needs a definite false; a null flag means the code was never checked and
                    // blocks the purchase.
                    return _cardCscError.HasValue && !_cardCscError.Value;
                }

                return true;
            }

            return false;
        }
    }
}
