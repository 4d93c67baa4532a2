// Stand-in for the payment service: one accepted card type (from cardrules.json).
using System.Linq;
using System.Text.RegularExpressions;

namespace PaymentService
{
    public sealed class CardTypeRule
    {
        public string Type { get; set; }

        public string DisplayName { get; set; }

        public string IssuerMatch { get; set; }

        public int[] Lengths { get; set; }

        public int CscLength { get; set; }

        public string CscLocation { get; set; }

        public bool Matches(string number)
        {
            return !string.IsNullOrEmpty(number) && Regex.IsMatch(number, this.IssuerMatch);
        }

        /// <summary>
        /// e.g. "^(\d{13}|\d{16})$"
        /// </summary>
        public string LengthPattern
        {
            get { return "^(" + string.Join("|", this.Lengths.Select(l => "\\d{" + l + "}")) + ")$"; }
        }
    }
}
