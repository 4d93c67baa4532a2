using Android.Text;
using Java.Lang;

namespace Nokia.Music.Client.Droid
{
    public static class HtmlExtensions
    {
        /// <summary>
        /// The text shown underlined, as a link is.
        /// </summary>
        public static ICharSequence ToHtmlUnderline(this string text)
        {
            return Html.FromHtml("<u>" + TextUtils.HtmlEncode(text ?? string.Empty) + "</u>");
        }
    }
}
