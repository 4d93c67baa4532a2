using System;
using System.Globalization;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Converts the domain of an e-mail address (or a bare host name) between its Unicode form and
    /// the ASCII (punycode, "xn--") form the service stores. The part before '@' is left as it is;
    /// text that cannot be converted is returned unchanged.
    /// </summary>
    internal static class Punycode
    {
        private static readonly IdnMapping Idn = new IdnMapping();

        internal static string ConvertPunycode(string value, PunyCodeConverter direction)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            int at = value.LastIndexOf('@');
            string local = at >= 0 ? value.Substring(0, at + 1) : string.Empty;
            string domain = at >= 0 ? value.Substring(at + 1) : value;
            if (domain.Length == 0)
            {
                return value;
            }

            try
            {
                domain = direction == PunyCodeConverter.Encode ? Idn.GetAscii(domain) : Idn.GetUnicode(domain);
            }
            catch (ArgumentException)
            {
                return value;
            }
            return local + domain;
        }
    }
}
