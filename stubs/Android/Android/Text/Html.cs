// Stand-in for android.text.Html: FromHtml keeps the text and drops the markup (no styled spans here).
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public static class Html
    {
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? string.Empty, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", string.Empty);
            return new StandIn.Android.Spanned(WebUtility.HtmlDecode(text), source);
        }

        public static string EscapeHtml(Java.Lang.ICharSequence text)
        {
            return WebUtility.HtmlEncode(text?.ToString());
        }
    }
}
