// Stand-in support: parses the markup extension syntax "{Name arg, Key=Value, Key={Nested ...}}".
using System;
using System.Text;

namespace StandIn.Xaml
{
    public static class MarkupExtensionParser
    {
        /// <summary>True when an attribute value is a markup extension ("{" not escaped by "{}").</summary>
        public static bool IsMarkupExtension(string value)
        {
            return value != null && value.StartsWith("{", StringComparison.Ordinal) && !value.StartsWith("{}", StringComparison.Ordinal);
        }

        /// <summary>Removes the "{}" escape from a literal attribute value.</summary>
        public static string Unescape(string value)
        {
            return value != null && value.StartsWith("{}", StringComparison.Ordinal) ? value.Substring(2) : value;
        }

        public static MarkupExtensionNode Parse(string text)
        {
            int pos = 0;
            var node = ParseNode(text, ref pos);
            SkipSpace(text, ref pos);
            if (pos != text.Length) throw new XamlLoadException("Unexpected text after markup extension: " + text);
            return node;
        }

        private static MarkupExtensionNode ParseNode(string text, ref int pos)
        {
            SkipSpace(text, ref pos);
            if (pos >= text.Length || text[pos] != '{') throw new XamlLoadException("Markup extension must start with '{': " + text);
            pos++;
            SkipSpace(text, ref pos);
            int start = pos;
            while (pos < text.Length && !char.IsWhiteSpace(text[pos]) && text[pos] != '}' && text[pos] != ',') pos++;
            string fullName = text.Substring(start, pos - start);
            string prefix = "";
            int colon = fullName.IndexOf(':');
            if (colon >= 0)
            {
                prefix = fullName.Substring(0, colon);
                fullName = fullName.Substring(colon + 1);
            }
            if (fullName.EndsWith("Extension", StringComparison.Ordinal) && fullName.Length > "Extension".Length)
            {
                fullName = fullName.Substring(0, fullName.Length - "Extension".Length);
            }
            var node = new MarkupExtensionNode(prefix, fullName);
            while (true)
            {
                SkipSpace(text, ref pos);
                if (pos >= text.Length) throw new XamlLoadException("Unterminated markup extension: " + text);
                if (text[pos] == '}') { pos++; return node; }
                if (text[pos] == ',') { pos++; continue; }
                object value;
                string key = null;
                // Read either "Key=Value" or a positional value.
                int save = pos;
                string word = ReadToken(text, ref pos, stopAtEquals: true);
                SkipSpace(text, ref pos);
                if (pos < text.Length && text[pos] == '=')
                {
                    pos++;
                    key = word.Trim();
                    SkipSpace(text, ref pos);
                    value = ReadValue(text, ref pos);
                }
                else
                {
                    pos = save;
                    value = ReadValue(text, ref pos);
                }
                if (key != null) node.Named.Add(new System.Collections.Generic.KeyValuePair<string, object>(key, value));
                else node.Positional.Add(value);
            }
        }

        private static object ReadValue(string text, ref int pos)
        {
            SkipSpace(text, ref pos);
            if (pos < text.Length && text[pos] == '{' && !(pos + 1 < text.Length && text[pos + 1] == '}'))
            {
                return ParseNode(text, ref pos);
            }
            return ReadToken(text, ref pos, stopAtEquals: false).Trim();
        }

        private static string ReadToken(string text, ref int pos, bool stopAtEquals)
        {
            var sb = new StringBuilder();
            char quote = '\0';
            int braces = 0;
            while (pos < text.Length)
            {
                char c = text[pos];
                if (quote != '\0')
                {
                    if (c == '\\' && pos + 1 < text.Length) { sb.Append(text[pos + 1]); pos += 2; continue; }
                    if (c == quote) { quote = '\0'; pos++; continue; }
                    sb.Append(c); pos++; continue;
                }
                if (c == '\'' || c == '"') { quote = c; pos++; continue; }
                if (c == '\\' && pos + 1 < text.Length) { sb.Append(text[pos + 1]); pos += 2; continue; }
                if (c == '{') braces++;
                if (c == '}')
                {
                    if (braces == 0) break;
                    braces--;
                }
                if (braces == 0 && (c == ',' || (stopAtEquals && c == '='))) break;
                sb.Append(c);
                pos++;
            }
            return sb.ToString();
        }

        private static void SkipSpace(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }
    }
}
