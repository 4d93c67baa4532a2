/*
 * Holds a payment product's id, currency, price and tax flag. The constructor sets all four, and
 * they are read-only from outside. Media and Subscription build one to pass to
 * AuthorisePaymentAsync.
 */
namespace Nokia.Payments
{
    internal class Product : IProduct
    {
        public Product(string id, string currency, double price, bool includesTax)
        {
            this.Id = id;
            this.Currency = currency;
            this.Price = price;
            this.IncludesTax = includesTax;
        }

        public double Price
        {
            get;
            private set;
        }

        public string Id
        {
            get;
            private set;
        }

        public string Currency
        {
            get;
            private set;
        }

        public bool IncludesTax
        {
            get;
            private set;
        }
    }
}
