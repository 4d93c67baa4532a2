// Stand-in for the payment service: purchase sessions, payment authorisation, operator purchase, payment status, deleting a stored card.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace PaymentService
{
    /// <summary>
    /// Answers computed from the request and the account. Every authorisation and purchase is
    /// refused ("not completed", nothing charged) unless the host's AuthorizesPayments was set by the
    /// code hosting it.
    /// </summary>
    public sealed class PurchaseRoutes
    {
        public const string RefusedTitle = "payment not completed";
        public const string RefusedText = "This payment service stand-in takes no payments; nothing was charged.";

        private readonly PaymentServiceHost _host;
        private readonly CardRules _rules;

        public PurchaseRoutes(PaymentServiceHost host, CardRules rules)
        {
            this._host = host;
            this._rules = rules;
        }

        /// <summary>
        /// Opens a purchase session (or reads an open one) and lists the account's stored cards and
        /// the card payment methods.
        /// </summary>
        public ServiceAnswer Information(ServiceRequest request)
        {
            var ns = SchemaNamespaces.Of(request.Document);
            var root = request.Document.Root;
            var account = this._host.Accounts.Get(request.Account);
            lock (account)
            {
                var sessionId = SessionId(root, ns);
                if (sessionId != null && !account.Sessions.Contains(sessionId))
                {
                    return Refusal(ns, "PurchaseInformationResponse", "PurchaseSessionFailed", "session expired", "The purchase session is not open.");
                }

                if (sessionId == null)
                {
                    sessionId = this._host.Accounts.NewId("session");
                    account.Sessions.Add(sessionId);
                }

                return ServiceAnswer.Xml(new XElement(
                    ns.Ope + "PurchaseInformationResponse",
                    new XAttribute("result", "OK"),
                    ServiceOf(root, ns),
                    new XElement(ns.Ope + "PurchaseSession", new XAttribute("id", sessionId)),
                    new XElement(ns.Ope + "StoredInstruments", account.Cards.Select(c => StoredInstrument(ns, c))),
                    new XElement(ns.NpsList + "PaymentMethodInformations", this._rules.CardTypes.Select(t => PaymentMethodInformation(ns, t)))));
            }
        }

        /// <summary>
        /// Authorises a payment with a stored card inside an open session: refused unless the host
        /// authorises payments.
        /// </summary>
        public ServiceAnswer Authorize(ServiceRequest request)
        {
            var ns = SchemaNamespaces.Of(request.Document);
            var root = request.Document.Root;
            const string answerName = "PurchaseAuthorizationResponse";
            var account = this._host.Accounts.Get(request.Account);
            lock (account)
            {
                var sessionId = SessionId(root, ns);
                if (sessionId == null || !account.Sessions.Contains(sessionId))
                {
                    return Refusal(ns, answerName, "PurchaseSessionFailed", "session expired", "The purchase session is not open.");
                }

                var stored = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "StoredInstrument");
                var card = stored == null ? null : account.Cards.FirstOrDefault(c => c.Id == (string)stored.Attribute("id"));
                if (card == null)
                {
                    return Refusal(ns, answerName, "PaymentInstrumentFailed", "unknown card", "The card is not stored on this account.");
                }

                var verification = stored.Descendants().FirstOrDefault(e => e.Name.LocalName == "Verification");
                var csc = verification == null ? null : (string)verification.Attribute("cardSecurityCode");
                if (csc != null && (csc.Length != card.CscLength || !csc.All(char.IsDigit)))
                {
                    return Refusal(ns, answerName, "PaymentInstrumentFailed", "wrong security code", "The security code does not match the card.");
                }

                if (!this._host.AuthorizesPayments)
                {
                    return Refusal(ns, answerName, "Fail", RefusedTitle, RefusedText);
                }

                return ServiceAnswer.Xml(new XElement(
                    ns.Ope + answerName,
                    new XAttribute("result", "OK"),
                    ServiceOf(root, ns),
                    new XElement(ns.Ope + "PurchaseSession", new XAttribute("id", sessionId)),
                    this.DeliveredProducts(root, ns),
                    ns.InNps("Authorization", new XAttribute("transactionId", this.NewTransaction(account)), new XAttribute("result", "OK"))));
            }
        }

        /// <summary>
        /// Buys a product billed through the operator: refused unless the host authorises payments.
        /// </summary>
        public ServiceAnswer Purchase(ServiceRequest request)
        {
            var ns = SchemaNamespaces.Of(request.Document);
            var root = request.Document.Root;
            if (!this._host.AuthorizesPayments)
            {
                return Refusal(ns, "PurchaseResponse", "PaymentFailed", RefusedTitle, RefusedText);
            }

            var account = this._host.Accounts.Get(request.Account);
            lock (account)
            {
                return ServiceAnswer.Xml(new XElement(
                    ns.Ope + "PurchaseResponse",
                    new XAttribute("result", "OK"),
                    ServiceOf(root, ns),
                    this.DeliveredProducts(root, ns),
                    ns.InNps("Authorization", new XAttribute("transactionId", this.NewTransaction(account)), new XAttribute("result", "OK"))));
            }
        }

        /// <summary>
        /// The state of a payment: only payments this service authorised are known.
        /// </summary>
        public ServiceAnswer PaymentStatus(ServiceRequest request)
        {
            var ns = SchemaNamespaces.Of(request.Document);
            var root = request.Document.Root;
            var payment = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Payment");
            var transactionId = payment == null ? null : (string)payment.Attribute("transactionId");
            var account = this._host.Accounts.Get(request.Account);
            lock (account)
            {
                if (transactionId == null || !account.Sessions.Contains("transaction:" + transactionId))
                {
                    return Refusal(ns, "PaymentStatusResponse", "UnknownTransactionId", RefusedTitle, "No payment was made for this purchase.");
                }
            }

            return ServiceAnswer.Xml(new XElement(
                ns.Ope + "PaymentStatusResponse",
                new XAttribute("result", "OK"),
                ServiceOf(root, ns),
                ns.InNps("Payment", new XAttribute("transactionId", transactionId), new XAttribute("status", "Captured"))));
        }

        public ServiceAnswer DeleteInstrument(ServiceRequest request)
        {
            var ns = SchemaNamespaces.Of(request.Document);
            var root = request.Document.Root;
            var stored = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "StoredInstrument");
            var account = this._host.Accounts.Get(request.Account);
            lock (account)
            {
                var card = stored == null ? null : account.Cards.FirstOrDefault(c => c.Id == (string)stored.Attribute("id"));
                if (card == null)
                {
                    return Refusal(ns, "DeleteStoredInstrumentResponse", "MissingStoredInstrument", "unknown card", "The card is not stored on this account.");
                }

                account.Cards.Remove(card);
                return ServiceAnswer.Xml(new XElement(ns.Ope + "DeleteStoredInstrumentResponse", new XAttribute("result", "OK"), ServiceOf(root, ns)));
            }
        }

        private static ServiceAnswer Refusal(SchemaNamespaces ns, string answerName, string result, string title, string text)
        {
            return ServiceAnswer.Xml(new XElement(
                ns.Ope + answerName,
                new XAttribute("result", result),
                new XAttribute("errorTitle", title),
                new XAttribute("errorText", text)));
        }

        private static string SessionId(XElement root, SchemaNamespaces ns)
        {
            var session = root.Element(ns.Ope + "PurchaseSession");
            var id = session == null ? null : (string)session.Attribute("id");
            return string.IsNullOrEmpty(id) ? null : id;
        }

        private static XElement ServiceOf(XElement root, SchemaNamespaces ns)
        {
            var service = root.Element(ns.Ope + "Service");
            return new XElement(ns.Ope + "Service", new XAttribute("id", service == null ? string.Empty : (string)service.Attribute("id") ?? string.Empty));
        }

        private static XElement StoredInstrument(SchemaNamespaces ns, StoredCard card)
        {
            return new XElement(
                ns.Ope + "StoredInstrument",
                new XAttribute("id", card.Id),
                new XAttribute("type", card.Type),
                new XAttribute("category", "CreditCard"),
                new XAttribute("nickName", card.NickName),
                new XAttribute("detail", card.Detail),
                new XAttribute("expirationDate", card.ExpirationDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                new XAttribute("userPreferred", card.UserPreferred ? "true" : "false"),
                new XAttribute("disabled", "false"),
                new XAttribute("requiresCsc", "true"));
        }

        private static XElement PaymentMethodInformation(SchemaNamespaces ns, CardTypeRule type)
        {
            var location = new XAttribute("loc", type.CscLocation);
            return new XElement(
                ns.NpsList + "PaymentMethodInformation",
                new XAttribute("category", "CreditCard"),
                new XAttribute("type", type.Type),
                new XAttribute("title", type.DisplayName),
                new XElement(
                    ns.NpsElement + "Transaction",
                    new XAttribute("authorizationRequiresCsc", "true"),
                    new XAttribute("canBeStored", "true"),
                    new XElement(
                        ns.NpsElement + "Validation",
                        new XAttribute("requiresCsc", "true"),
                        new XAttribute("requiresExpirationDate", "true"),
                        new XAttribute("cardValidationMode", "Luhn"),
                        new XAttribute("issuerMatchPattern", type.IssuerMatch),
                        new XAttribute("cardNumberPattern", type.LengthPattern),
                        new XElement(ns.NpsElement + "Csc", new XAttribute("min", type.CscLength), new XAttribute("max", type.CscLength), location))));
        }

        /// <summary>
        /// The bought products with their download links (the content links as the music service's
        /// acquire answer gives them, carried as binary delivery information).
        /// </summary>
        private XElement DeliveredProducts(XElement root, SchemaNamespaces ns)
        {
            var products = root.Element(ns.Ope + "Products");
            var currency = products == null ? null : (string)products.Attribute("currency");
            var items = products == null ? Enumerable.Empty<XElement>() : products.Elements(ns.Ope + "Product");
            return new XElement(
                ns.Ope + "Products",
                currency == null ? null : new XAttribute("currency", currency),
                items.Select(p => new XElement(
                    ns.Ope + "Product",
                    new XAttribute("id", (string)p.Attribute("id") ?? string.Empty),
                    p.Attribute("price") == null ? null : new XAttribute("price", (string)p.Attribute("price")),
                    new XAttribute("result", "OK"),
                    new XElement(ns.Catalog + "DeliveryInformation", new XElement(ns.Catalog + "Binary", Convert.ToBase64String(Encoding.UTF8.GetBytes(this.ContentLinksJson((string)p.Attribute("id")))))))));
        }

        private string ContentLinksJson(string productId)
        {
            var uri = this._host.BaseAddress + "content/" + Uri.EscapeDataString(productId ?? string.Empty);
            return "{\"id\":\"" + productId + "\",\"items\":[{\"id\":\"" + productId + "\",\"type\":\"permanentDownload\",\"uri\":\"" + uri + "\"}]}";
        }

        private string NewTransaction(PaymentAccount account)
        {
            var id = this._host.Accounts.NewId("txn");
            account.Sessions.Add("transaction:" + id);
            return id;
        }
    }
}
