// Stand-in for MvvmCross's binding text parser (the MvxBind attribute): "Target Path[, Converter=Name][, ConverterParameter=P]
// [, FallbackValue=V][, Mode=TwoWay]; ..." and the function form "Target Converter(Path[, 'param'])"; literals in quotes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Cirrious.CrossCore.Converters;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public static class MvxBindingDescriptionParser
    {
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var clause in SplitTopLevel(text ?? string.Empty, ';'))
            {
                var trimmed = clause.Trim();
                if (trimmed.Length == 0) continue;
                int space = trimmed.IndexOfAny(new[] { ' ', '\t', '\n', '\r' });
                var target = space < 0 ? trimmed : trimmed.Substring(0, space);
                var source = space < 0 ? string.Empty : trimmed.Substring(space + 1).Trim();
                result.Add(ParseSource(target, source));
            }
            return result;
        }

        public static MvxBindingDescription ParseSource(string targetName, string source)
        {
            var description = new MvxBindingDescription { TargetName = targetName, SourcePath = "." };
            var parts = SplitTopLevel(source, ',');
            bool first = true;
            foreach (var rawPart in parts)
            {
                var part = rawPart.Trim();
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                if (!first || (eq > 0 && IsKey(part.Substring(0, eq).Trim())))
                {
                    if (eq > 0)
                    {
                        var key = part.Substring(0, eq).Trim();
                        var value = part.Substring(eq + 1).Trim();
                        switch (key)
                        {
                            case "Path": description.SourcePath = value; break;
                            case "Converter": description.Converter = FindConverter(value); break;
                            case "ConverterParameter": description.ConverterParameter = Literal(value); break;
                            case "FallbackValue": description.FallbackValue = Literal(value); break;
                            case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true); break;
                        }
                        first = false;
                        continue;
                    }
                }
                if (first)
                {
                    first = false;
                    ParseExpression(part, description);
                }
            }
            return description;
        }

        private static bool IsKey(string key)
        {
            return key == "Path" || key == "Converter" || key == "ConverterParameter" || key == "FallbackValue" || key == "Mode";
        }

        private static void ParseExpression(string expression, MvxBindingDescription description)
        {
            if (IsQuoted(expression))
            {
                description.HasLiteral = true;
                description.Literal = Unquote(expression);
                return;
            }
            int open = expression.IndexOf('(');
            if (open > 0 && expression.EndsWith(")", StringComparison.Ordinal))
            {
                var converter = expression.Substring(0, open).Trim();
                var args = SplitTopLevel(expression.Substring(open + 1, expression.Length - open - 2), ',');
                description.Converter = FindConverter(converter);
                if (args.Count > 0) ParseExpression(args[0].Trim(), description);
                if (args.Count > 1) description.ConverterParameter = Literal(args[1].Trim());
                return;
            }
            description.SourcePath = expression;
        }

        private static IMvxValueConverter FindConverter(string name)
        {
            return MvxValueConverterRegistry.Find(name) ?? throw new InvalidOperationException("no value converter named " + name);
        }

        private static object Literal(string value)
        {
            if (IsQuoted(value)) return Unquote(value);
            if (value == "true") return true;
            if (value == "false") return false;
            if (value == "null") return null;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            return value;
        }

        private static bool IsQuoted(string value)
        {
            return value.Length >= 2 && ((value[0] == '\'' && value[value.Length - 1] == '\'') || (value[0] == '"' && value[value.Length - 1] == '"'));
        }

        private static string Unquote(string value)
        {
            return value.Substring(1, value.Length - 2);
        }

        private static List<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    current.Append(c);
                    if (c == quote) quote = '\0';
                    continue;
                }
                if (c == '\'' || c == '"') quote = c;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                if (c == separator && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (current.Length > 0) parts.Add(current.ToString());
            return parts;
        }
    }
}
