/*
 * Account credit read from JSON. A null token gives a null Credit; otherwise the balance is read
 * as a decimal along with the currency string.
 */
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    public class Credit
    {
        public decimal Balance { get; set; }

        public string Currency { get; set; }

        internal static Credit FromJToken(JToken token)
        {
            if (token == null)
                return null;
            return new Credit
                {
                    Balance = token.Value<decimal>("balance"),
                    Currency = token.Value<string>("currency")
                };
        }
    }
}
