/*
 * Converts strings to and from a percent-escaped form using two parallel tables. The character at
 * each index of UrlDecodedCharactersArray maps to the escape at the same index of
 * UrlEncodedStringsArray, so both tables must keep the same length and order. LocaleStrings hands
 * out one shared StringLibrary.
 */
using Nokia.Noa.Sdk.Localization;
using System;
using System.Text;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Implementation of logic for url encoding and decoding
    /// </summary>
    internal class UrlEncoderDecoder
    {
        /// <summary>
        /// Characters which cannot be a part URI
        /// </summary>
        static readonly char[] UrlDecodedCharactersArray = new char[] { '!', '"', '#', '$', '&', '\'', '(', ')', '*', '+', ',', '/', '?', '=', ';', ':', '@' };
        
        /// <summary>
        /// Escape sequence for characters which cannot be a part URI
        /// </summary>
        static readonly string[] UrlEncodedStringsArray = new string[] { "%21", "%22", "%23", "%24", "%26", "%27", "%28", "%29", "%2A", "%2B", "%2C", "%2F", "%3F", "%3D", "%3B", "%3A", "%40" };

        /// <summary>
        /// Logic to encode a string.
        /// </summary>
        /// <param name="value">String to encode</param>
        /// <returns>Encoded string</returns>
        internal static string CustomUrlEncode(string value)
        {
            StringBuilder urlEncoded = new StringBuilder();

            foreach (char c in value)
            {
                bool appendEncoded = false;

                // This is a linear search over the table. A character that is not found, including
                // '%' itself, letters and spaces, is copied unchanged.
                for (int i = 0; i < UrlDecodedCharactersArray.Length; i++)
                {
                    if (c == UrlDecodedCharactersArray[i])
                    {
                        urlEncoded.Append(UrlEncodedStringsArray[i]);
                        appendEncoded = true;
                        break;
                    }
                }

                if (!appendEncoded)
                {
                    urlEncoded.Append(c);
                }
            }

            return urlEncoded.ToString();
        }

        /// <summary>
        /// Logic to decode an encoded string
        /// </summary>
        /// <param name="value">Encoded string</param>
        /// <returns>Decoded string</returns>
        internal static string CustomUrlDecode(string value)
        {
            int index = 0;

            // The loop ends once IndexOf finds no further '%' and sets index to -1.
            while (index != -1)
            {
                // UrlEncode generates URL encoded escape sequence starting with '%'
                index = value.IndexOf('%', index);

                if (index >= 0)
                {
                    // A '%' too close to the end to hold two more characters is skipped, so a
                    // trailing '%' or '%2' stays as it is.
                    if (index + 3 <= value.Length)
                    {
                        string escapeSequence = value.Substring(index, 3);

                        for (int i = 0; i < UrlDecodedCharactersArray.Length; i++)
                        {
                            // The comparison is case-sensitive, so only the upper-case forms in
                            // the table are decoded, such as %2F but not %2f.
                            if (escapeSequence.CompareTo(UrlEncodedStringsArray[i]) == 0)
                            {
                                // Replace rewrites every occurrence of this escape in the whole
                                // string at once. For "a%2Fb%2F", the first hit yields "a/b/", and
                                // the shortened string is then searched on from here.
                                value = value.Replace(UrlEncodedStringsArray[i], UrlDecodedCharactersArray[i].ToString());
                                break;
                            }
                        }
                    }

                    // This steps past the current position, which now holds the decoded character
                    // or an unmatched '%', so the same spot is not found again.
                    index++;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Implements a utility function to facilitate loading strings from localization files.
    /// </summary>
    public class LocaleStrings
    {
        /// <summary>
        /// Define the static library for loading and managing strings
        /// </summary>
        static readonly StringLibrary stringResources = new StringLibrary(); 

        /// <summary>
        /// Returns the static object of stringLibrary.
        /// </summary>
        public StringLibrary StringResource
        {
            get
            {
                // The field is static, so every LocaleStrings instance returns the same
                // StringLibrary.
                return stringResources;
            }
        }
    }   
}
