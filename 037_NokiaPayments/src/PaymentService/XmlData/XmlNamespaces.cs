namespace Nokia.Payments.PaymentService.XmlData
{
    /// <summary>
    /// The XML namespaces of the payment service's schemas, as the generated types of this folder
    /// spell them: purchase (ope), payment (nps), catalog, and the card API of the card context and
    /// add card requests.
    /// </summary>
    internal static class XmlNamespaces
    {
        public const string Ope = "http://payment.ovi.com/ope";

        public const string Nps = "http://payment.ovi.com/nps";

        public const string Catalog = "http://payment.ovi.com/catalog";

        public const string Card = "http://www.payment.example/dcommacapi";
    }
}
