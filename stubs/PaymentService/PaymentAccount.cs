// Stand-in for the payment service: what it keeps for one account (stored cards, addresses, open purchase sessions).
using System.Collections.Generic;

namespace PaymentService
{
    public sealed class PaymentAccount
    {
        public PaymentAccount(string name)
        {
            this.Name = name;
            this.Cards = new List<StoredCard>();
            this.Addresses = new List<StoredAddress>();
            this.Sessions = new HashSet<string>();
        }

        public string Name { get; private set; }

        public List<StoredCard> Cards { get; private set; }

        public List<StoredAddress> Addresses { get; private set; }

        public HashSet<string> Sessions { get; private set; }
    }
}
