namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Title case for names: the first letter and every letter after whitespace or '/' upper
    /// case, the rest lower case ("rock/POP hits" gives "Rock/Pop Hits"); null gives "".
    /// </summary>
    public sealed class TitlecaseConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            if (string.IsNullOrEmpty(text))
            {
                return text ?? string.Empty;
            }

            var result = new StringBuilder(text.Length);
            bool startOfWord = true;
            foreach (char c in text)
            {
                result.Append(startOfWord ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c));
                startOfWord = char.IsWhiteSpace(c) || c == '/';
            }

            return result.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
