using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// The user's subscription offerings as last loaded with the user configuration
    /// (<see cref="ISetSubscriptions"/>), and what follows from them: the active subscription and
    /// its offering, and a free trial that has run out.
    /// </summary>
    public class Subscriptions : ISubscriptions, ISetSubscriptions
    {
        private readonly object _lock = new object();
        private IList<Offering> _offerings = new List<Offering>();
        private Upsells _upsells = new Upsells();

        public IList<Offering> Offerings
        {
            get { lock (_lock) { return _offerings; } }
        }

        public Upsells Upsells
        {
            get { lock (_lock) { return _upsells; } }
        }

        /// <summary>
        /// Gets whether any offering can be bought (has at least one package).
        /// </summary>
        public bool OfferingAvailable
        {
            get { return Offerings.Any(o => o.Packages != null && o.Packages.Count > 0); }
        }

        /// <summary>
        /// Gets the first active subscription over all offerings; the order of the offerings decides.
        /// </summary>
        public Subscription ActiveSubscription
        {
            get
            {
                return Offerings
                    .Where(o => o.Subscriptions != null)
                    .SelectMany(o => o.Subscriptions)
                    .FirstOrDefault(s => s.Status.IsActiveSubscriptionState());
            }
        }

        /// <summary>
        /// Gets the offering the active subscription belongs to.
        /// </summary>
        public Offering ActiveOffering
        {
            get
            {
                return Offerings.FirstOrDefault(o => o.Subscriptions != null && o.Subscriptions.Any(s => s.Status.IsActiveSubscriptionState()));
            }
        }

        /// <summary>
        /// Gets an offering whose free trial the user had and which has expired, while the user has
        /// no active subscription.
        /// </summary>
        public Offering ExpiredFreeTrial
        {
            get
            {
                if (ActiveSubscription != null)
                {
                    return null;
                }

                return Offerings.FirstOrDefault(o => o.Subscriptions != null && o.Subscriptions.Any(s => s.FreeTrial && s.Status == SubscriptionStatus.Expired));
            }
        }

        /// <summary>
        /// Gets the offerings whose free trial the user can still take.
        /// </summary>
        public IList<Offering> FreeTrials
        {
            get { return Offerings.Where(o => o.FreeTrial != null && o.FreeTrial.Available).ToList(); }
        }

        public void SetSubscriptions(Nokia.Music.Private.Types.Account.Subscriptions subscriptions)
        {
            lock (_lock)
            {
                _offerings = subscriptions != null && subscriptions.Offerings != null ? subscriptions.Offerings.ToList() : new List<Offering>();
                _upsells = subscriptions != null && subscriptions.Upsells != null ? subscriptions.Upsells : new Upsells();
            }
        }
    }
}
