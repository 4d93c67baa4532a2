// Stand-in for java.util.Locale over .NET cultures.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly CultureInfo _culture;

        public Locale(string language)
            : this(new CultureInfo(language))
        {
        }

        public Locale(string language, string country)
            : this(new CultureInfo(language + "-" + country))
        {
        }

        private Locale(CultureInfo culture)
        {
            _culture = culture;
        }

        public static Locale Default
        {
            get { return new Locale(CultureInfo.CurrentCulture); }
        }

        public static readonly Locale Us = new Locale(new CultureInfo("en-US"));

        public string Language
        {
            get { return _culture.TwoLetterISOLanguageName; }
        }

        public string Country
        {
            get { return _culture.Name.Contains("-") ? _culture.Name.Substring(_culture.Name.IndexOf('-') + 1) : string.Empty; }
        }

        public string DisplayLanguage
        {
            get { return _culture.DisplayName; }
        }

        public override string ToString()
        {
            return _culture.Name.Replace('-', '_');
        }
    }
}
