// Stand-in for Microsoft.Phone.Globalization.SortedLocaleGrouping (the jump list groups of a culture). Groups here:
// "#" for digits, the letters a to z, and a globe group for anything else.
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Phone.Globalization
{
    public class SortedLocaleGrouping
    {
        private const string Globe = "\uD83C\uDF10";
        private readonly List<string> _names = new List<string>();

        public SortedLocaleGrouping(CultureInfo culture)
        {
            Culture = culture;
            _names.Add("#");
            for (var c = 'a'; c <= 'z'; c++)
            {
                _names.Add(c.ToString());
            }

            _names.Add(Globe);
        }

        public CultureInfo Culture { get; private set; }

        public IList<string> GroupDisplayNames
        {
            get { return _names; }
        }

        public bool SupportsPhonetics
        {
            get { return false; }
        }

        public int GetGroupIndex(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return _names.Count - 1;
            }

            var first = char.ToLowerInvariant(text.Trim().Length > 0 ? text.Trim()[0] : ' ');
            first = RemoveAccent(first);
            if (char.IsDigit(first))
            {
                return 0;
            }

            if (first >= 'a' && first <= 'z')
            {
                return 1 + (first - 'a');
            }

            return _names.Count - 1;
        }

        private static char RemoveAccent(char c)
        {
            var decomposed = c.ToString().Normalize(System.Text.NormalizationForm.FormD);
            return decomposed.Length > 0 ? decomposed[0] : c;
        }
    }
}
