// Stand-in for android.text.TextUtils.
namespace Android.Text
{
    public static class TextUtils
    {
        public static bool IsEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsEmpty(Java.Lang.ICharSequence str)
        {
            return str == null || str.Length() == 0;
        }

        public sealed class TruncateAt : Java.Lang.Object
        {
            private TruncateAt()
            {
            }

            public static readonly TruncateAt End = new TruncateAt();
            public static readonly TruncateAt Start = new TruncateAt();
            public static readonly TruncateAt Middle = new TruncateAt();
            public static readonly TruncateAt Marquee = new TruncateAt();
        }
    
        public static string HtmlEncode(string s)
        {
            return System.Net.WebUtility.HtmlEncode(s);
        }
    }
}
