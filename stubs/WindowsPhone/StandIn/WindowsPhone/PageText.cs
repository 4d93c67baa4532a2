// Stand-in support: what the launcher's `show` prints of the current page (named elements, texts, list items, open popups,
// application bar) and how `tap`/`type`/`pick` find an element by name or shown text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Shell;

namespace StandIn.WindowsPhone
{
    internal static class PageText
    {
        public static void Write(PhoneHost host, TextWriter output)
        {
            var frame = host.Frame;
            var content = frame?.Content as UIElement;
            output.WriteLine("page: " + (content?.GetType().FullName ?? "(none)") + (frame?.CurrentSource != null ? " (" + frame.CurrentSource.OriginalString + ")" : ""));
            if (frame != null && frame.TemplateRoot != null) WriteTree(frame.TemplateRoot, output, 1);
            if (content != null) WriteTree(content, output, 1);
            foreach (var popup in PopupTracker.Open)
            {
                output.WriteLine("popup:" + (string.IsNullOrEmpty(popup.Name) ? "" : " " + popup.Name));
                if (popup.Child != null) WriteTree(popup.Child, output, 1);
            }
            var items = BarItems(host);
            if (items.Count > 0)
            {
                output.WriteLine("menu:");
                for (int i = 0; i < items.Count; i++)
                {
                    output.WriteLine("  " + i + ": " + (items[i] is IApplicationBarIconButton ? "button " : "item ") + Quote(items[i].Text) + (items[i].IsEnabled ? "" : " (disabled)"));
                }
            }
        }

        private static void WriteTree(UIElement element, TextWriter output, int depth)
        {
            if (element.Visibility != Visibility.Visible) return;
            string name = (element as FrameworkElement)?.Name;
            string text = TextOf(element);
            bool listed = !string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(text) || element is TextBox || element is PasswordBox || element is AutoCompleteBox;
            string indent = new string(' ', depth * 2);
            if (listed)
            {
                string line = indent + element.GetType().Name + (string.IsNullOrEmpty(name) ? "" : " " + name);
                if (text != null) line += ": " + Quote(text);
                if (element is Control control && !control.IsEnabled) line += " (disabled)";
                output.WriteLine(line);
                depth++;
                indent = new string(' ', depth * 2);
            }
            if (element is ItemsControl || element is IListLike)
            {
                WriteItems(element, output, indent);
                if (element is ItemsControl itemsControl && !(element is Selector) && itemsControl.TemplateRoot == null && !(element is IListLike)) return;
                if (element is Selector || element is IListLike)
                {
                    foreach (var child in element.VisualChildren.Where(c => !IsContainerOf(element, c))) WriteTree(child, output, depth);
                    return;
                }
            }
            if (element is TextBlock || element is TextBox || element is PasswordBox) return;
            foreach (var child in element.VisualChildren) WriteTree(child, output, depth);
        }

        private static bool IsContainerOf(UIElement owner, UIElement child)
        {
            if (owner is ItemsControl items && items.Containers.Contains(child)) return true;
            if (owner is IListLike list && list.ContainersForHost.Contains(child)) return true;
            return false;
        }

        private static void WriteItems(UIElement element, TextWriter output, string indent)
        {
            IList items;
            IReadOnlyList<UIElement> containers;
            int selected;
            if (element is IListLike list)
            {
                items = list.ItemsForHost;
                containers = list.ContainersForHost;
                selected = list.SelectedIndexForHost;
            }
            else
            {
                var itemsControl = (ItemsControl)element;
                items = itemsControl.Items;
                containers = itemsControl.Containers;
                selected = element is Selector selector ? selector.SelectedIndex : -1;
            }
            output.WriteLine(indent + "items: " + items.Count + (selected >= 0 ? ", selected " + selected : ""));
            int depth = indent.Length / 2 + 1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is UIElement own && i < containers.Count && ReferenceEquals(containers[i], own))
                {
                    // Items that are elements themselves (pivot items, list picker items): their own tree.
                    string header = TextOf(own);
                    output.WriteLine(indent + "  [" + i + "] " + (i == selected ? "* " : "") + own.GetType().Name
                        + (string.IsNullOrEmpty((own as FrameworkElement)?.Name) ? "" : " " + ((FrameworkElement)own).Name)
                        + (string.IsNullOrEmpty(header) ? "" : ": " + Quote(header)));
                    if (!(own is ListBoxItem) && !(own is Microsoft.Phone.Controls.ListPickerItem))
                    {
                        foreach (var child in own.VisualChildren) WriteTree(child, output, depth + 1);
                    }
                    continue;
                }
                string summary = i < containers.Count ? SubtreeText(containers[i]) : null;
                if (string.IsNullOrEmpty(summary)) summary = items[i] is UIElement ? "" : items[i]?.ToString() ?? "(null)";
                output.WriteLine(indent + "  [" + i + "] " + (i == selected ? "* " : "") + summary);
            }
        }

        /// <summary>All visible texts under an element, joined.</summary>
        public static string SubtreeText(UIElement root)
        {
            var parts = new List<string>();
            Collect(root, parts);
            return string.Join(" | ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }

        private static void Collect(UIElement element, List<string> parts)
        {
            if (element.Visibility != Visibility.Visible) return;
            string text = TextOf(element);
            if (!string.IsNullOrEmpty(text)) parts.Add(text);
            if (element is TextBlock) return;
            foreach (var child in element.VisualChildren) Collect(child, parts);
        }

        public static string TextOf(UIElement element)
        {
            switch (element)
            {
                case TextBlock block:
                    return block.Text;
                case TextBox box:
                    return box.Text;
                case PasswordBox password:
                    return new string('*', (password.Password ?? "").Length);
                case RichTextBox rich:
                    return rich.PlainText;
                case ITypeable typeable:
                    {
                        string header = HeaderText(element);
                        return header != null ? header + ": " + typeable.TextForHost : typeable.TextForHost;
                    }
                case AutoCompleteBox autoComplete:
                    return autoComplete.Text;
                case ToggleButton toggle:
                    return (toggle.IsChecked == true ? "[x] " : toggle.IsChecked == false ? "[ ] " : "[-] ") + ContentText(toggle) ;
                case ContentControl control when control.ContentVisual == null || !(control.Content is UIElement):
                    {
                        string header = HeaderText(element);
                        string content = ContentText(control);
                        return header != null && content != null ? header + ": " + content : header ?? content;
                    }
                case ProgressBar progress:
                    return progress.IsIndeterminate ? "(busy)" : progress.Value + "/" + progress.Maximum;
                case Slider slider:
                    return slider.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case Image image:
                    return image.Source is BitmapImage bitmap && bitmap.UriSource != null ? "image " + bitmap.UriSource.OriginalString : null;
            }
            return HeaderText(element);
        }

        private static string ContentText(ContentControl control)
        {
            var content = control.Content;
            if (content == null || content is UIElement) return null;
            if (control.ContentVisual != null) return null;
            return content.ToString();
        }

        private static string HeaderText(UIElement element)
        {
            var property = element.GetType().GetProperty("Header");
            var value = property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(element) : null;
            return value is string s ? s : value != null && !(value is UIElement) ? value.ToString() : null;
        }

        private static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        public static List<IApplicationBarMenuItem> BarItems(PhoneHost host)
        {
            var bar = host.CurrentPage?.ApplicationBar;
            var result = new List<IApplicationBarMenuItem>();
            if (bar == null || !bar.IsVisible) return result;
            result.AddRange(bar.Buttons.OfType<IApplicationBarMenuItem>());
            if (bar.IsMenuEnabled) result.AddRange(bar.MenuItems.OfType<IApplicationBarMenuItem>());
            return result;
        }

        private static IEnumerable<UIElement> Roots(PhoneHost host)
        {
            foreach (var popup in PopupTracker.Open.Reverse())
            {
                if (popup.Child != null) yield return popup.Child;
            }
            var frame = host.Frame;
            if (frame?.Content is UIElement page) yield return page;
            if (frame?.TemplateRoot != null) yield return frame.TemplateRoot;
        }

        private static IEnumerable<UIElement> Visible(UIElement root)
        {
            if (root.Visibility != Visibility.Visible) yield break;
            yield return root;
            foreach (var child in root.VisualChildren)
            {
                foreach (var e in Visible(child)) yield return e;
            }
        }

        public static UIElement Find(PhoneHost host, string target, out IApplicationBarMenuItem barItem)
        {
            barItem = null;
            var all = Roots(host).SelectMany(Visible).ToList();
            var byName = all.FirstOrDefault(e => (e as FrameworkElement)?.Name == target);
            if (byName != null) return byName;
            var byText = all.FirstOrDefault(e => string.Equals(TextOf(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase)
                || (e is ToggleButton t && string.Equals(ContentText(t)?.Trim(), target, StringComparison.OrdinalIgnoreCase)));
            if (byText != null) return byText;
            barItem = BarItems(host).FirstOrDefault(i => string.Equals(i.Text, target, StringComparison.OrdinalIgnoreCase));
            if (barItem != null) return null;
            // Hidden elements last (a name the code looks up may sit in a collapsed panel).
            foreach (var root in Roots(host))
            {
                var hidden = FindAny(root, target);
                if (hidden != null) return hidden;
            }
            return null;
        }

        private static UIElement FindAny(UIElement root, string name)
        {
            if ((root as FrameworkElement)?.Name == name) return root;
            foreach (var child in root.VisualChildren)
            {
                var found = FindAny(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public static UIElement FirstTappable(UIElement root)
        {
            if (root is ButtonBase || root.HasTapHandler) return root;
            foreach (var child in root.VisualChildren)
            {
                var found = FirstTappable(child);
                if (found != null) return found;
            }
            return null;
        }

        public static Hyperlink HyperlinkOf(UIElement element)
        {
            IEnumerable<Inline> inlines = element is TextBlock block ? block.Inlines
                : element is RichTextBox rich ? rich.Blocks.OfType<Paragraph>().SelectMany(p => p.Inlines)
                : Enumerable.Empty<Inline>();
            return inlines.OfType<Hyperlink>().FirstOrDefault();
        }
    }
}
