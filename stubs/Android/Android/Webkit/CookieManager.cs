// Stand-in for android.webkit.CookieManager (cookies per URL, in memory).
using System.Collections.Generic;

namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        private static readonly CookieManager Shared = new CookieManager();
        private readonly Dictionary<string, string> _cookies = new Dictionary<string, string>();

        public static CookieManager Instance
        {
            get { return Shared; }
        }

        public void SetCookie(string url, string value)
        {
            _cookies[url] = value;
        }

        public string GetCookie(string url)
        {
            return _cookies.TryGetValue(url, out var value) ? value : null;
        }

        public void RemoveAllCookie()
        {
            _cookies.Clear();
        }

        public void RemoveAllCookies(IValueCallback callback)
        {
            _cookies.Clear();
            callback?.OnReceiveValue(true);
        }

        public void Flush()
        {
        }
    }
}
