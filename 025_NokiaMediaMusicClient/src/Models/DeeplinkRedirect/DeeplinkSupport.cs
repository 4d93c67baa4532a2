using System;
using System.Windows;

namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    public sealed class DeeplinkSupport: IDeeplinkSupport
    {
        /// <summary>
        /// Asks the app's protocol mapper whether it would handle the launch URI. The URI is
        /// wrapped as the relative "/Protocol" path and escaped. Returns false when no mapper
        /// resource is registered. A relative URI is a page of the app, which NavigateToDeepLink
        /// opens as it is.
        /// </summary>
        public bool IsSupportedDeeplink(Uri uri)
        {
            if (!uri.IsAbsoluteUri)
            {
                return true;
            }

            var mapper = Application.Current.Resources["ProtocolMapper"] as ProtocolUriMapper;
          
            if (mapper != null)
            {
                bool uriMapped;
                var remappedUri = new Uri("/Protocol?encodedLaunchUri=" + Uri.EscapeDataString(uri.AbsoluteUri), UriKind.Relative);
                mapper.MapUri(remappedUri, out uriMapped);
                return uriMapped;
            }
            return false;
        }
    }
}
