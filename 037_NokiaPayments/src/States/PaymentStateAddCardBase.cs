using System.Collections.ObjectModel;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Provides inherited common properties to the card entry (request), card entry (confirm), and card success state 
    /// </summary>
    public abstract class PaymentStateAddCardBase
        : PaymentStateBase
    {
        /// <summary>
        /// True if the user has previously added cards (including expired cards)
        /// </summary>
        public bool UserHasExistingCards { get; set; }

        /// <summary>
        /// Common addresses returned from the server (user selectable as “billing/visiting address”)
        /// </summary>
        public ObservableCollection<Address> Addresses { get; set; }
    }
}
