// Stand-in for Microsoft.Phone.Net.NetworkInformation.WebRequestExtensions (Windows Phone): this machine has one
// network, so a request's network requirement is kept on the request and changes nothing.
namespace Microsoft.Phone.Net.NetworkInformation
{
    using System.Net;
    using System.Runtime.CompilerServices;

    public static class WebRequestExtensions
    {
        private static readonly ConditionalWeakTable<WebRequest, object> Requirements = new ConditionalWeakTable<WebRequest, object>();

        public static void SetNetworkRequirement(this WebRequest request, NetworkSelectionCharacteristics characteristics)
        {
            Requirements.AddOrUpdate(request, characteristics);
        }
    }
}
