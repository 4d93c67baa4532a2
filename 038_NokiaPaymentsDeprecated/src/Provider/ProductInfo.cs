namespace Nokia.Payments.Deprecated.Provider
{
    /// <summary>
    /// Product information.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Gets or sets the currency code.
        /// </summary>
        /// <value>Currency code</value>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets or sets the currency format.
        /// </summary>
        /// <value>Currency format</value>
        public string CurrencyFormat { get; set; }

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        /// <value>Product id</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the image url.
        /// </summary>
        /// <value>Image url</value>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is subscription.
        /// </summary>
        /// <value>If this is a subscription product</value>
        public bool IsSubscription { get; set; }

        /// <summary>
        /// Gets or sets the payment product id.
        /// </summary>
        /// <value>Payment product id</value>
        public string PaymentProductId { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>Price of the product</value>
        public double Price { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether price includes tax.
        /// </summary>
        /// <value>If the price includes the tax</value>
        public bool PriceIncludesTax { get; set; }

        /// <summary>
        /// Gets or sets the subtitleof the product.
        /// </summary>
        public string Subtitle { get; set; }

        /// <summary>
        /// Gets or sets the title of the product.
        /// </summary>
        public string Title { get; set; }
    }
}
