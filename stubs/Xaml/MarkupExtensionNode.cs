// Stand-in support: a parsed markup extension such as {Binding Path=Name, Mode=TwoWay}.
using System.Collections.Generic;

namespace StandIn.Xaml
{
    public sealed class MarkupExtensionNode
    {
        public MarkupExtensionNode(string prefix, string name)
        {
            Prefix = prefix;
            Name = name;
        }

        /// <summary>Namespace prefix ("x" for {x:Null}), or "" for the default namespace.</summary>
        public string Prefix { get; }

        /// <summary>Extension name without prefix and without a trailing "Extension" (Binding, StaticResource, Null...).</summary>
        public string Name { get; }

        /// <summary>Positional arguments: each a string or a nested <see cref="MarkupExtensionNode"/>.</summary>
        public List<object> Positional { get; } = new List<object>();

        /// <summary>Named arguments in order: each value a string or a nested <see cref="MarkupExtensionNode"/>.</summary>
        public List<KeyValuePair<string, object>> Named { get; } = new List<KeyValuePair<string, object>>();

        public object Get(string name, int position = -1)
        {
            foreach (var pair in Named)
            {
                if (string.Equals(pair.Key, name, System.StringComparison.OrdinalIgnoreCase)) return pair.Value;
            }
            if (position >= 0 && position < Positional.Count) return Positional[position];
            return null;
        }

        public override string ToString() => "{" + (Prefix.Length > 0 ? Prefix + ":" : "") + Name + "}";
    }
}
