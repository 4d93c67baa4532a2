// Stand-in for the payment service: the XML namespaces of an answer, taken from the request it answers.
using System.Linq;
using System.Xml.Linq;

namespace PaymentService
{
    /// <summary>
    /// The answer uses the namespaces the client wrote: the purchase namespace of the request's
    /// root; the payment (nps) namespace of its customer's device, locale or subscription element;
    /// the payment list namespace, which is the purchase namespace with "ope" turned into "nps"
    /// (the two coincide for some clients); and the catalog namespace beside the payment one.
    /// </summary>
    public sealed class SchemaNamespaces
    {
        public XNamespace Ope { get; private set; }

        public XNamespace NpsList { get; private set; }

        public XNamespace NpsElement { get; private set; }

        public XNamespace Catalog { get; private set; }

        public static SchemaNamespaces Of(XDocument request)
        {
            var ope = request.Root.Name.Namespace;
            var npsList = XNamespace.Get(Sibling(ope.NamespaceName, "ope", "nps"));
            var customerPart = request.Root.Descendants()
                .FirstOrDefault(e => (e.Name.LocalName == "Device" || e.Name.LocalName == "Locale" || e.Name.LocalName == "Subscription")
                                     && e.Parent != null && e.Parent.Name.LocalName == "CustomerInformation"
                                     && e.Name.Namespace != ope);
            var npsElement = customerPart == null ? npsList : customerPart.Name.Namespace;
            return new SchemaNamespaces
            {
                Ope = ope,
                NpsList = npsList,
                NpsElement = npsElement,
                Catalog = XNamespace.Get(Sibling(npsElement.NamespaceName, "nps", "catalog"))
            };
        }

        /// <summary>
        /// The elements in payment namespaces, once in each where the client has two.
        /// </summary>
        public XElement[] InNps(string localName, params object[] content)
        {
            if (this.NpsElement == this.NpsList)
            {
                return new[] { new XElement(this.NpsList + localName, content) };
            }

            return new[] { new XElement(this.NpsList + localName, content), new XElement(this.NpsElement + localName, content) };
        }

        private static string Sibling(string uri, string last, string replacement)
        {
            return uri.EndsWith("/" + last) ? uri.Substring(0, uri.Length - last.Length) + replacement : uri;
        }
    }
}
