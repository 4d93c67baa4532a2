// Stand-in support: what the launcher's `show` prints of a page on either host (named elements, texts, list items) and how
// `tap`/`type`/`pick` find an element by name or shown text; each host says what its controls show and which are lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace StandIn.Xaml.Core
{
    public abstract class PageTextCore<THost, TElement>
        where THost : PageTextCore<THost, TElement>, new()
        where TElement : ObjectCore
    {
        private static readonly THost Host = new THost();

        /// <summary>The text an element shows (null when none).</summary>
        protected abstract string ShownText(TElement element);

        /// <summary>Elements listed even without name or text (text inputs).</summary>
        protected abstract bool IsListedAlways(TElement element);

        /// <summary>Elements whose children are not listed (their text is theirs).</summary>
        protected abstract bool IsTextLeaf(TElement element);

        /// <summary>Elements whose children add nothing to the texts under an element (TextBlock).</summary>
        protected abstract bool IsTextBlock(TElement element);

        protected abstract bool IsDisabled(TElement element);

        /// <summary>Elements a tap does something on (buttons, Tap handlers).</summary>
        protected abstract bool IsTappable(TElement element);

        /// <summary>A second text an element is found by (a toggle button's content without its check mark); null when none.</summary>
        protected virtual string AlternateText(TElement element) => null;

        /// <summary>The list facts of a list control; null for other elements.</summary>
        protected abstract ListFacts ListOf(TElement element);

        /// <summary>Items that are elements themselves (pivot items...) are listed with their own tree under them.</summary>
        protected virtual bool ListsOwnItemTrees => false;

        /// <summary>Of those, the ones whose tree is not listed (list box items, whose text is their summary).</summary>
        protected virtual bool HidesOwnItemTree(TElement item) => false;

        public static string TextOf(TElement element) => Host.ShownText(element);

        protected static bool IsShown(TElement element) => element.IsVisibleElement;

        protected static IEnumerable<TElement> ChildrenOf(TElement element) => element.VisualChildrenCore.Cast<TElement>();

        protected static void WriteTree(TElement element, TextWriter output, int depth)
        {
            if (!IsShown(element)) return;
            string name = element.NameCore;
            string text = TextOf(element);
            bool listed = !string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(text) || Host.IsListedAlways(element);
            string indent = new string(' ', depth * 2);
            if (listed)
            {
                string line = indent + element.GetType().Name + (string.IsNullOrEmpty(name) ? "" : " " + name);
                if (text != null) line += ": " + Quote(text);
                if (Host.IsDisabled(element)) line += " (disabled)";
                output.WriteLine(line);
                depth++;
                indent = new string(' ', depth * 2);
            }
            var list = Host.ListOf(element);
            if (list != null)
            {
                WriteItems(list, output, indent);
                if (list.ItemsOnly) return;
                if (list.Selects)
                {
                    foreach (var child in ChildrenOf(element).Where(c => !list.IsContainer(c))) WriteTree(child, output, depth);
                    return;
                }
            }
            if (Host.IsTextLeaf(element)) return;
            foreach (var child in ChildrenOf(element)) WriteTree(child, output, depth);
        }

        private static void WriteItems(ListFacts list, TextWriter output, string indent)
        {
            var items = list.Items;
            var containers = list.Containers;
            int selected = list.SelectedIndex;
            output.WriteLine(indent + "items: " + items.Count + (selected >= 0 ? ", selected " + selected : ""));
            int depth = indent.Length / 2 + 1;
            for (int i = 0; i < items.Count; i++)
            {
                if (Host.ListsOwnItemTrees && items[i] is TElement own && i < containers.Count && ReferenceEquals(containers[i], own))
                {
                    // Items that are elements themselves (pivot items, list picker items): their own tree.
                    string header = TextOf(own);
                    output.WriteLine(indent + "  [" + i + "] " + (i == selected ? "* " : "") + own.GetType().Name
                        + (string.IsNullOrEmpty(own.NameCore) ? "" : " " + own.NameCore)
                        + (string.IsNullOrEmpty(header) ? "" : ": " + Quote(header)));
                    if (!Host.HidesOwnItemTree(own))
                    {
                        foreach (var child in ChildrenOf(own)) WriteTree(child, output, depth + 1);
                    }
                    continue;
                }
                string summary = i < containers.Count ? SubtreeText((TElement)containers[i]) : null;
                if (string.IsNullOrEmpty(summary)) summary = items[i] is TElement ? "" : items[i]?.ToString() ?? "(null)";
                output.WriteLine(indent + "  [" + i + "] " + (i == selected ? "* " : "") + summary);
            }
        }

        /// <summary>All visible texts under an element, joined.</summary>
        public static string SubtreeText(TElement root)
        {
            var parts = new List<string>();
            Collect(root, parts);
            return string.Join(" | ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }

        private static void Collect(TElement element, List<string> parts)
        {
            if (!IsShown(element)) return;
            string text = TextOf(element);
            if (!string.IsNullOrEmpty(text)) parts.Add(text);
            if (Host.IsTextBlock(element)) return;
            foreach (var child in ChildrenOf(element)) Collect(child, parts);
        }

        /// <summary>The text of an element's Header property (a string, or any non-element value).</summary>
        protected static string HeaderText(TElement element)
        {
            var property = element.GetType().GetProperty("Header");
            var value = property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(element) : null;
            return value is string s ? s : value != null && !(value is TElement) ? value.ToString() : null;
        }

        protected static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        private static IEnumerable<TElement> Visible(TElement root)
        {
            if (!IsShown(root)) yield break;
            yield return root;
            foreach (var child in ChildrenOf(root))
            {
                foreach (var e in Visible(child)) yield return e;
            }
        }

        /// <summary>
        /// The first shown element under the roots named, or else showing, the target (any letter case for text); text
        /// inputs, whose text is what was typed, come last.
        /// </summary>
        protected static TElement FindShown(IEnumerable<TElement> roots, string target)
        {
            var all = roots.SelectMany(Visible).ToList();
            var byName = all.FirstOrDefault(e => e.NameCore == target);
            if (byName != null) return byName;
            return all.Where(e => !Host.IsListedAlways(e)).Concat(all.Where(e => Host.IsListedAlways(e)))
                .FirstOrDefault(e => string.Equals(TextOf(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Host.AlternateText(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Hidden elements last (a name the code looks up may sit in a collapsed panel).</summary>
        protected static TElement FindHidden(IEnumerable<TElement> roots, string name)
        {
            foreach (var root in roots)
            {
                var hidden = FindAny(root, name);
                if (hidden != null) return hidden;
            }
            return null;
        }

        private static TElement FindAny(TElement root, string name)
        {
            if (root.NameCore == name) return root;
            foreach (var child in ChildrenOf(root))
            {
                var found = FindAny(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public static TElement FirstTappable(TElement root)
        {
            if (Host.IsTappable(root)) return root;
            foreach (var child in ChildrenOf(root))
            {
                var found = FirstTappable(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
