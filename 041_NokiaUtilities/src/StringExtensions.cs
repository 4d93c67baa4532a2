namespace Nokia.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>
    /// Extensions to the <see cref="string"/> class.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Appends the provided value to the string builder, and adds the provided delimiter before the value if the
        /// string builder is not empty.
        /// </summary>
        /// <param name="output">The System.Text.StringBuilder instance that this method extends</param>
        /// <param name="value">The value that should be appended to the string builder instance.</param>
        /// <param name="delimiter">The value that is appended to the string builder before the new value if the string builder is not empty</param>
        /// <param name="ignoreNullOrWhiteSpace">If <c>true</c>, strings that are empty or only contain whitespace are ignored and not appended to the string builder. Otherwise they will always be appended.</param>
        public static void AppendWithDelimiter(this StringBuilder output, string value, string delimiter = ", ", bool ignoreNullOrWhiteSpace = true)
        {
            // When the flag is false, null or blank values still get a delimiter written before
            // them if the builder already has text.
            if (ignoreNullOrWhiteSpace && String.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // The delimiter goes only between values, so appending "a" then "b" to an empty
            // builder gives "a, b".
            if (output.Length != 0)
            {
                output.Append(delimiter);
            }

            output.Append(value);
        }

        /// <summary>
        /// Creates an excerpt of the string that fits within the given length.
        /// </summary>
        /// <param name="stringToConvert">
        /// The string object to convert.
        ///  </param>
        /// <param name="lengthOfExcerpt">
        /// The number of characters in excerpt
        ///  </param>
        /// <returns>
        /// Returns the new string converted excerpt.
        ///  </returns>
        public static string CreateExcerpt(this string stringToConvert, int lengthOfExcerpt)
        {
            if (!string.IsNullOrEmpty(stringToConvert))
            {
                var presentString = new StringBuilder();
                const string Separator = " ";

                // Bullets and runs of two or more whitespace characters become one space, so each
                // word's length counts only that word.
                string preTestString = Regex.Replace(stringToConvert, @"(\u2022|\s{2,})", " ");
                var container = preTestString.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);

                Regex regexpressionChars = new Regex("[a-z]");
                int index = 0;
                foreach (string subString in container)
                {
                    if (index > 0)
                    {
                        presentString.Append(" ");
                    }

                    // The running total counts each word plus one space. Words are kept while it
                    // stays under lengthOfExcerpt - 6. For a limit of 20 the cut-off is 14:
                    // "hello" (6) and "world" (12) are kept, and "again" (18) stops the loop.
                    index += subString.Length + 1;

                    if (index < lengthOfExcerpt - 6)
                    {
                        presentString.Append(subString);
                    }
                    else
                    {
                        if (presentString.Length > 0)
                        {
                            // Drops the space appended above for the word that did not fit. The
                            // first word has no space before it, and when it does not fit the
                            // builder is still empty.
                            presentString.Remove(presentString.Length - 1, 1);
                        }

                        break;
                    }
                }

                if (presentString.Length > 0)
                {
                    // A leading "..." is added only when the first character is a lowercase a–z
                    // letter. Capitals, digits and other letters get none.
                    if (regexpressionChars.IsMatch(presentString.ToString()[0].ToString()))
                    {
                        presentString.Insert(0, "...");
                    }

                    // A trailing "..." needs the source to be longer than lengthOfExcerpt. It also
                    // needs the second-to-last character of the excerpt to be a lowercase a–z
                    // letter.
                    if (lengthOfExcerpt < stringToConvert.Length)
                    {
                        if (presentString.Length > 1 && regexpressionChars.IsMatch(presentString.ToString()[presentString.Length - 2].ToString()))
                        {
                            presentString.Append("...");
                        }
                    }
                }

                return presentString.ToString();
            }

            // Null or empty input gives an empty string, never null.
            return string.Empty;
        }

        /// <summary>
        /// Removes prefix from string (if existing).
        /// </summary>
        /// <param name="inputString">The original input string</param>
        /// <param name="prefixString">The prefix string</param>
        /// <param name="ignoreCase">Flag to indicate if case sensitivity should be ignored</param>
        /// <returns>The final string without the prefix (if existing)</returns>
        public static string RemovePrefix(this string inputString, string prefixString, bool ignoreCase)
        {
            if (inputString != null)
            {
                // The prefix is removed only when text remains after it, so an input equal to the
                // prefix comes back unchanged. Null input is returned as null.
                if (inputString.StartsWith(prefixString, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) && inputString.Length > prefixString.Length)
                {
                    inputString = inputString.Remove(0, prefixString.Length);
                }
            }

            return inputString;
        }

        /// <summary>
        /// Returns a safe text for app bar string (if string is empty a dash will be displayed).
        /// </summary>
        /// <param name="inputString">Input text</param>
        /// <returns>The safe text</returns>
        public static string SafeAppBarString(this string inputString)
        {
            return string.IsNullOrEmpty(inputString) ? "-" : inputString;
        }

        /// <summary>
        /// Converts string to title case.
        /// </summary>
        /// <param name="input">The original input string</param>
        /// <returns>The string converted to title case</returns>
        public static string ToTitleCase(this string input)
        {
            // Each run of word characters and apostrophes gets an upper-case first character and
            // lower-case rest: "o'NEIL smith" becomes "O'neil Smith". The lazy second group
            // matches nothing, so the text between words passes through unchanged.
            return Regex.Replace(input, @"(\w[\w']*)(.*?)", ChangeCase);
        }

        /// <summary>
        /// Appends the provided line to the string builder, and adds LTR as needed.
        /// </summary>
        /// <param name="sb">String builder instance that this extension method belongs to</param>
        /// <param name="line">The line that should be added to the end of the string builder</param>
        public static void AppendLineRtlSafe(this StringBuilder sb, string line)
        {
            if (line != null && Thread.CurrentThread.CurrentUICulture.Name == "ar-SA")
            {
                // U+200F is the right-to-left mark. It goes at the start and after every embedded
                // newline so each line begins right-to-left. This applies only when the UI culture
                // name is exactly "ar-SA".
                sb.Append("\u200F");
                line = line.Replace(Environment.NewLine, Environment.NewLine + "\u200F");
            }

            sb.AppendLine(line);
        }

        /// <summary>
        /// Appends the provided line to the string builder, and adds LTR as needed.
        /// </summary>
        /// <param name="sb">String builder instance that this extension method belongs to</param>
        /// <param name="line">The line that should be added to the end of the string builder</param>
        /// <param name="args">The line format parameters</param>
        public static void AppendFormatRtlSafe(this StringBuilder sb, string line, params object[] args)
        {
            // There is no null check here, so a null line throws under "ar-SA".
            if (Thread.CurrentThread.CurrentUICulture.Name == "ar-SA")
            {
                sb.Append("\u200F");
                line = line.Replace(Environment.NewLine, Environment.NewLine + "\u200F");
            }

            sb.AppendFormat(line, args);
        }

        /// <summary>
        /// Handles the regex case change - iterates and caches specified number of chars and 
        /// then changes them using ToUpper and ToLower respectively.
        /// </summary>
        /// <param name="match">A regex match</param>
        /// <returns>String with changed case</returns>
        private static string ChangeCase(Match match)
        {
            var firstChar = match.Groups[1].Value;
            // Group 1 always holds at least one character, because the pattern requires \w, so
            // Substring(0, 1) cannot fail.
            return string.Format("{0}{1}{2}", firstChar.Substring(0, 1).ToUpper(), firstChar.Substring(1).ToLower(), match.Groups[2].Value);
        }
    }
}
