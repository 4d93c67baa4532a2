namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Xml.Linq;

    /// <summary>
    /// Xml namespaces used in the Device feed.
    /// </summary>
    public class DeviceHubXmlNamespaces
    {
        /// <summary>
        /// Gets the Device Hub namespace.
        /// </summary>
        public static string Ndh
        {
            get { return "http://schemas.devicehub.example/wp8/apps/device-hub"; }
        }

         /// <summary>
        /// Gets the Device Hub Namespace.
        /// </summary>
        public static XNamespace Xndh
        {
            // Relies on the implicit string-to-XNamespace conversion, so a new XNamespace is
            // obtained on each access from the same URI.
            get { return Ndh; }
        }
    }
}
