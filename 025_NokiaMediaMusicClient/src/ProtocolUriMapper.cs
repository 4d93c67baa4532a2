using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Navigation;
using System.Xml.Linq;
using Nokia.Media.MusicClient.Models.DeeplinkRedirect;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// Maps the app's protocol launches to its pages. The phone hands a launch by one of the protocols the app's
    /// manifest registers as "/Protocol?encodedLaunchUri={escaped uri}"; the app starts at the landing page, which
    /// routes what the link asks for: "{scheme}:radiomixes" opens the radio mixes, any query parameters of the link
    /// (a playback request, a redirect) go to the landing page as they are. Links of other protocols are not the
    /// app's (not mapped); other URIs are left as they are.
    /// Until the user has been through the welcome prompt (first run, or a new privacy agreement), the pages a launch
    /// opens (the home page, and the voucher and search pages voice commands and links open) are mapped to the welcome
    /// prompt, which continues to the page asked for (FirstTimeUseViewModel.ExitFtuPage); a playback request a launch
    /// brings to the landing page is kept for the welcome prompt to start (FirstTimeUseViewModel.PlaybackSettings).
    /// </summary>
    public class ProtocolUriMapper : UriMapperBase
    {
        private const string ProtocolPath = "/Protocol";
        private const string LaunchUriKey = "encodedLaunchUri";
        private const string LandingPage = "/Pages/LandingPage.xaml";
        private const string WelcomePrompt = "/Pages/FTU/WelcomePrompt.xaml";
        private const string PlayerPage = "/Pages/Player/Player.xaml";

        private static readonly string[] WelcomeExitPages =
        {
            "/Pages/Main/MainPage.xaml",
            "/Pages/Settings/RedeemVoucher.xaml",
            "/Pages/Store/SearchResults.xaml"
        };

        private IList<string> _schemes;

        /// <summary>
        /// The protocols the app answers to; read from the manifest (WMAppManifest.xml, Extensions/Protocol) when not
        /// set.
        /// </summary>
        public IList<string> Schemes
        {
            get { return _schemes ?? (_schemes = ReadManifestSchemes()); }
            set { _schemes = value; }
        }

        public override Uri MapUri(Uri uri)
        {
            bool mapped;
            Uri target = MapUri(uri, out mapped);
            return target == null ? null : MapFirstRun(target);
        }

        /// <param name="uriMapped">True when the URI is a launch by one of the app's protocols.</param>
        public Uri MapUri(Uri uri, out bool uriMapped)
        {
            return MapProtocol(uri, out uriMapped);
        }

        private static Uri MapFirstRun(Uri target)
        {
            string text = target.OriginalString;
            int queryStart = text.IndexOf('?');
            string path = queryStart < 0 ? text : text.Substring(0, queryStart);
            bool exitPage = WelcomeExitPages.Contains(path, StringComparer.OrdinalIgnoreCase);
            if (!exitPage && !string.Equals(path, LandingPage, StringComparison.OrdinalIgnoreCase))
            {
                return target;
            }

            var firstTimeUse = DependencyInjection.ViewModelLocator.FirstTimeUseViewModel;
            if (!firstTimeUse.ShowWelcomePrompt)
            {
                return target;
            }

            if (!exitPage)
            {
                IDictionary<string, string> query = Query(text);
                if (Models.InitiatePlayback.InitiatePlaybackModel.IsPlaybackRequired(query))
                {
                    firstTimeUse.PlaybackSettings = query;
                }

                return target;
            }

            firstTimeUse.ExitFtuPage = firstTimeUse.PlaybackSettings != null ? PlayerPage : text;
            return new Uri(WelcomePrompt, UriKind.Relative);
        }

        private static IDictionary<string, string> Query(string uri)
        {
            var values = new Dictionary<string, string>();
            int start = uri.IndexOf('?');
            if (start >= 0)
            {
                foreach (var pair in uri.Substring(start + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                    values[key] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1));
                }
            }

            return values;
        }

        private Uri MapProtocol(Uri uri, out bool uriMapped)
        {
            uriMapped = false;
            if (uri == null)
            {
                return null;
            }

            string text = uri.OriginalString;
            if (!text.StartsWith(ProtocolPath, StringComparison.OrdinalIgnoreCase))
            {
                return uri;
            }

            Uri launchUri;
            string encoded = QueryValue(text, LaunchUriKey);
            if (encoded == null || !Uri.TryCreate(Uri.UnescapeDataString(encoded), UriKind.Absolute, out launchUri)
                || !this.Schemes.Contains(launchUri.Scheme, StringComparer.OrdinalIgnoreCase))
            {
                // Not the app's link: the app just starts.
                return new Uri(LandingPage, UriKind.Relative);
            }

            uriMapped = true;
            var parameters = new List<string>();
            string action = launchUri.AbsolutePath.Trim('/');
            int queryStart = action.IndexOf('?');
            if (queryStart >= 0)
            {
                action = action.Substring(0, queryStart);
            }

            if (string.Equals(action, "radiomixes", StringComparison.OrdinalIgnoreCase))
            {
                parameters.Add(DeeplinkRedirectKeys.RedirectToRadioMixes + "=" + DeeplinkRedirectType.RadioMix);
            }

            string query = launchUri.Query.TrimStart('?');
            if (query.Length > 0)
            {
                parameters.Add(query);
            }

            return new Uri(parameters.Count == 0 ? LandingPage : LandingPage + "?" + string.Join("&", parameters), UriKind.Relative);
        }

        private static string QueryValue(string uri, string key)
        {
            int start = uri.IndexOf('?');
            if (start < 0)
            {
                return null;
            }

            foreach (var pair in uri.Substring(start + 1).Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0 && string.Equals(pair.Substring(0, equals), key, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Substring(equals + 1);
                }
            }

            return null;
        }

        private static IList<string> ReadManifestSchemes()
        {
            try
            {
                var manifest = XElement.Load("WMAppManifest.xml");
                return manifest.Descendants().Where(e => e.Name.LocalName == "Protocol")
                    .Select(e => (string)e.Attribute("Name")).Where(n => !string.IsNullOrEmpty(n)).ToList();
            }
            catch (System.IO.IOException)
            {
                return new List<string>();
            }
        }
    }
}
