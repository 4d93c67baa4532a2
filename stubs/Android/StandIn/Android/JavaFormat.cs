// Stand-in support: java.util.Formatter patterns as Android resource strings use them (%s, %d, %1$s, %.2f, %%).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace StandIn.Android
{
    public static class JavaFormat
    {
        private static readonly Regex Spec = new Regex(@"%(?:(\d+)\$)?([-#+ 0,(]*)?(\d+)?(?:\.(\d+))?([sdfxXcb%n])");

        public static string Format(string format, params object[] args)
        {
            if (format == null) return null;
            int next = 0;
            return Spec.Replace(format, match =>
            {
                char conversion = match.Groups[5].Value[0];
                if (conversion == '%') return "%";
                if (conversion == 'n') return "\n";
                int index = match.Groups[1].Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) - 1 : next++;
                object arg = args != null && index < args.Length ? args[index] : null;
                string text;
                switch (conversion)
                {
                    case 'd':
                        text = System.Convert.ToInt64(Unwrap(arg), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        int decimals = match.Groups[4].Success ? int.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture) : 6;
                        text = System.Convert.ToDouble(Unwrap(arg), CultureInfo.InvariantCulture).ToString("F" + decimals, CultureInfo.InvariantCulture);
                        break;
                    case 'x':
                    case 'X':
                        text = System.Convert.ToInt64(Unwrap(arg), CultureInfo.InvariantCulture).ToString(conversion == 'x' ? "x" : "X");
                        break;
                    default:
                        text = arg == null ? "null" : Unwrap(arg).ToString();
                        break;
                }
                if (match.Groups[3].Success)
                {
                    int width = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
                    text = match.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, match.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return text;
            });
        }

        private static object Unwrap(object arg)
        {
            switch (arg)
            {
                case Java.Lang.Integer i: return i.IntValue();
                case Java.Lang.Long l: return l.LongValue();
                case Java.Lang.Boolean b: return b.BooleanValue();
                case Java.Lang.String s: return s.ToString();
                default: return arg ?? "null";
            }
        }
    }
}
