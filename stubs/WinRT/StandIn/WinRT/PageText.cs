// Stand-in support: what the launcher's `show` prints of the current page (named elements, texts, list items, open popups,
// app bars) and how `tap`/`type`/`pick` find an element by name or shown text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Imaging;

namespace StandIn.WinRT
{
    internal static class PageText
    {
        public static void Write(WinRtHost host, TextWriter output)
        {
            var frame = host.Frame;
            var page = frame?.Content as UIElement;
            var root = Window.Current.Content;
            output.WriteLine("page: " + (page?.GetType().FullName ?? root?.GetType().FullName ?? "(none)"));
            if (root != null) WriteTree(root, output, 1);
            foreach (var popup in PopupTracker.Open)
            {
                output.WriteLine("popup:" + (string.IsNullOrEmpty(popup.Name) ? "" : " " + popup.Name));
                if (popup.Child != null) WriteTree(popup.Child, output, 1);
            }
            foreach (var dialog in global::Windows.UI.Popups.MessageDialog.Open)
            {
                output.WriteLine("dialog: " + (string.IsNullOrEmpty(dialog.Title) ? "" : Quote(dialog.Title) + " ") + Quote(dialog.Content));
                foreach (var command in dialog.Commands) output.WriteLine("  button " + Quote(command.Label));
            }
            var settings = global::Windows.UI.ApplicationSettings.SettingsPane.OpenCommands;
            if (settings != null)
            {
                output.WriteLine("settings:");
                foreach (var command in settings) output.WriteLine("  command " + Quote(command.Label));
            }
            var items = BarItems(host);
            if (items.Count > 0)
            {
                output.WriteLine("menu:");
                for (int i = 0; i < items.Count; i++)
                {
                    output.WriteLine("  " + i + ": " + Quote(MenuText(items[i])) + (items[i].IsEnabled ? "" : " (disabled)"));
                }
            }
        }

        /// <summary>The text a menu entry (app bar button) shows: its label, content or name.</summary>
        public static string MenuText(ButtonBase button)
        {
            var label = button.GetType().GetProperty("Label")?.GetValue(button) as string;
            if (!string.IsNullOrEmpty(label)) return label;
            string text = SubtreeText(button);
            return text.Length > 0 ? text : button.Name;
        }

        private static void WriteTree(UIElement element, TextWriter output, int depth)
        {
            if (element.Visibility != Visibility.Visible) return;
            string name = (element as FrameworkElement)?.Name;
            string text = TextOf(element);
            bool listed = !string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(text) || element is TextBox || element is PasswordBox;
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
            for (int i = 0; i < items.Count; i++)
            {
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
                case ToggleButton toggle:
                    return (toggle.IsChecked == true ? "[x] " : toggle.IsChecked == false ? "[ ] " : "[-] ") + ContentText(toggle) ;
                case ContentControl control when control.ContentVisual == null || !(control.Content is UIElement):
                    {
                        string header = HeaderText(element);
                        string content = ContentText(control);
                        return header != null && content != null ? header + ": " + content : header ?? content;
                    }
                case SearchBox search:
                    return string.IsNullOrEmpty(search.QueryText) ? search.PlaceholderText : search.QueryText;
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

        /// <summary>The buttons of the current page's app bars (bottom, then top), in order.</summary>
        public static List<ButtonBase> BarItems(WinRtHost host)
        {
            var result = new List<ButtonBase>();
            var page = host.CurrentPage;
            if (page == null) return result;
            foreach (var bar in new[] { page.BottomAppBar, page.TopAppBar })
            {
                if (bar != null) result.AddRange(Descendants(bar).OfType<ButtonBase>().Where(b => b.Visibility == Visibility.Visible));
            }
            return result;
        }

        private static IEnumerable<UIElement> Descendants(UIElement root)
        {
            yield return root;
            foreach (var child in root.VisualChildren)
            {
                foreach (var e in Descendants(child)) yield return e;
            }
        }

        private static IEnumerable<UIElement> Roots(WinRtHost host)
        {
            foreach (var popup in PopupTracker.Open.Reverse())
            {
                if (popup.Child != null) yield return popup.Child;
            }
            if (Window.Current.Content != null) yield return Window.Current.Content;
            var page = host.CurrentPage;
            if (page?.BottomAppBar != null) yield return page.BottomAppBar;
            if (page?.TopAppBar != null) yield return page.TopAppBar;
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

        public static UIElement Find(WinRtHost host, string target)
        {
            var all = Roots(host).SelectMany(Visible).ToList();
            var byName = all.FirstOrDefault(e => (e as FrameworkElement)?.Name == target);
            if (byName != null) return byName;
            var byText = all.FirstOrDefault(e => string.Equals(TextOf(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase)
                || (e is ToggleButton t && string.Equals(ContentText(t)?.Trim(), target, StringComparison.OrdinalIgnoreCase)));
            if (byText != null) return byText;
            var barItem = BarItems(host).FirstOrDefault(i => string.Equals(MenuText(i), target, StringComparison.OrdinalIgnoreCase));
            if (barItem != null) return barItem;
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
