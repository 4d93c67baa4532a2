using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Nokia.Utilities
{
    /// <summary>
    /// Tokeniser class to replace tokens in strings.
    /// 
    /// <example>
    /// Tokeniser tokeniser = new Tokeniser();
    /// tokeniser.Add("FirstName", "Fred");
    /// tokeniser.Add("LastName", "Bloggs");
    /// 
    /// string format = "My name is {FirstName} {LastName}";
    /// string result = tokeniser.Tokenise(format); // Result: My name is Fred Bloggs
    /// </example>
    /// </summary>
    public sealed class Tokeniser
    {
        /// <summary>
        /// Only letters, digits and underscores between braces match, so "{First Name}" stays in
        /// the text, while "{}" matches and is removed.
        /// </summary>
        private static readonly Regex TokenEngine = new Regex(@"\{\w*?\}", Options);
        private const RegexOptions Options = RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;

        private IDictionary<string, string> _tokens;

        public Tokeniser()
        {
            Clear();
        }

        public void Add(string key, string value)
        {
            // Adding a key again overwrites its earlier value.
            _tokens[key] = value;
        }

        public void Clear()
        {
            _tokens = new Dictionary<string, string>();
        }

        /// <summary>
        /// A null format makes Regex.Replace throw.
        /// </summary>
        public string Tokenise(string format)
        {
            return TokenEngine.Replace(format, TokenEvaluator);
        }

        private string TokenEvaluator(Match match)
        {
            string token = string.Empty;

            if (match != null)
            {
                string found = match.Value;

                if (!string.IsNullOrEmpty(found) && found.Length > 2)
                {
                    found = found.Substring(1, found.Length - 2);

                    // The lookup is case-sensitive even though the pattern ignores case.
                    // Unregistered names become empty.
                    if (_tokens.ContainsKey(found))
                    {
                        token = _tokens[found];
                    }
                }
            }

            return token;
        }

    }
}
