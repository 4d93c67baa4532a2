// Stand-in for the payment service: the accounts it has seen, in memory.
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace PaymentService
{
    public sealed class AccountStore
    {
        private readonly Dictionary<string, PaymentAccount> _accounts = new Dictionary<string, PaymentAccount>();
        private int _nextId;

        public PaymentAccount Get(string name)
        {
            lock (this._accounts)
            {
                PaymentAccount account;
                if (!this._accounts.TryGetValue(name, out account))
                {
                    account = new PaymentAccount(name);
                    this._accounts.Add(name, account);
                }

                return account;
            }
        }

        /// <summary>
        /// A new id with the prefix, e.g. "card-3".
        /// </summary>
        public string NewId(string prefix)
        {
            return prefix + "-" + Interlocked.Increment(ref this._nextId).ToString(CultureInfo.InvariantCulture);
        }
    }
}
