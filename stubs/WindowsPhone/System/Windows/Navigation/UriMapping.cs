// Stand-in for Silverlight's System.Windows.Navigation.UriMapping ("/Item/{id}" -> "/Page.xaml?id={id}").
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Windows.Navigation
{
    public sealed class UriMapping
    {
        public Uri Uri { get; set; }

        public Uri MappedUri { get; set; }

        public Uri MapUri(Uri uri)
        {
            if (Uri == null || MappedUri == null || uri == null) return null;
            string pattern = "^" + Regex.Replace(Regex.Escape(Uri.OriginalString), @"\\\{(\w+)}", m => "(?<" + m.Groups[1].Value + ">[^/?]*)") + "(?<__rest>\\?.*)?$";
            var match = Regex.Match(uri.OriginalString, pattern, RegexOptions.IgnoreCase);
            if (!match.Success) return null;
            string mapped = Regex.Replace(MappedUri.OriginalString, @"\{(\w+)}", m => match.Groups[m.Groups[1].Value].Success ? match.Groups[m.Groups[1].Value].Value : m.Value);
            string rest = match.Groups["__rest"].Value;
            if (rest.Length > 0) mapped += (mapped.Contains("?") ? "&" : "?") + rest.Substring(1);
            return new Uri(mapped, UriKind.RelativeOrAbsolute);
        }
    }
}
