// Stand-in for Xamarin.Auth's WebAuthenticator: told about each page the web view loads.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public abstract class WebAuthenticator : Authenticator
    {
        public bool ClearCookiesBeforeLogin { get; set; }

        public abstract Task<Uri> GetInitialUrlAsync();

        public virtual void OnPageLoading(Uri url)
        {
        }

        public virtual void OnPageLoaded(Uri url)
        {
            OnPageEncountered(url, QueryOf(url.Query), QueryOf(url.Fragment));
        }

        protected virtual void OnPageEncountered(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
        }

        protected static IDictionary<string, string> QueryOf(string text)
        {
            var values = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text)) return values;
            text = text.TrimStart('?', '#');
            foreach (var part in text.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                var key = Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
                var value = eq < 0 ? string.Empty : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                values[key] = value;
            }
            return values;
        }
    }
}
