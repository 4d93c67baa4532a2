// Stand-in for the payment service: one HTTP answer (status and body).
using System.Net;
using System.Xml.Linq;

namespace PaymentService
{
    public sealed class ServiceAnswer
    {
        public HttpStatusCode Status { get; private set; }

        public string ContentType { get; private set; }

        public string Body { get; private set; }

        public static ServiceAnswer Xml(XElement root)
        {
            var document = new XDocument(new XDeclaration("1.0", "utf-8", null), root);
            return new ServiceAnswer
            {
                Status = HttpStatusCode.OK,
                ContentType = "application/xml; charset=utf-8",
                Body = document.Declaration + "\n" + root.ToString(SaveOptions.DisableFormatting)
            };
        }

        public static ServiceAnswer Text(HttpStatusCode status, string text)
        {
            return new ServiceAnswer { Status = status, ContentType = "text/plain; charset=utf-8", Body = text };
        }
    }
}
