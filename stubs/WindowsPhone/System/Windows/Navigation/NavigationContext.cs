// Stand-in for Silverlight's System.Windows.Navigation.NavigationContext (the page URI's query string, decoded).
using System.Collections.Generic;

namespace System.Windows.Navigation
{
    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; }

        internal static NavigationContext FromUri(Uri uri)
        {
            var query = new Dictionary<string, string>();
            string text = uri?.OriginalString ?? "";
            int q = text.IndexOf('?');
            if (q >= 0)
            {
                string qs = text.Substring(q + 1);
                int hash = qs.IndexOf('#');
                if (hash >= 0) qs = qs.Substring(0, hash);
                foreach (var pair in qs.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    query[key] = value;
                }
            }
            return new NavigationContext(query);
        }
    }
}
