// Stand-in support: what the launcher's `show` prints of the current page (named elements, texts, list items, open popups,
// app bars) and how `tap`/`type`/`pick` find an element by name or shown text; the tree walk is the shared
// StandIn.Xaml.Core.PageTextCore, this class says what the Windows Runtime controls show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn.Xaml.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Imaging;

namespace StandIn.WinRT
{
    internal sealed class PageText : PageTextCore<PageText, UIElement>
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

        protected override string ShownText(UIElement element)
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
                case ToggleSwitch toggleSwitch:
                    return (toggleSwitch.IsOn ? "[x] " : "[ ] ") + HeaderText(element);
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

        protected override string AlternateText(UIElement element) => element is ToggleButton toggle ? ContentText(toggle) : null;

        protected override bool IsListedAlways(UIElement element) => element is TextBox || element is PasswordBox;

        protected override bool IsTextLeaf(UIElement element) => element is TextBlock || element is TextBox || element is PasswordBox;

        protected override bool IsTextBlock(UIElement element) => element is TextBlock;

        protected override bool IsDisabled(UIElement element) => element is Control control && !control.IsEnabled;

        protected override bool IsTappable(UIElement element) => element is ButtonBase || element.HasTapHandler;

        protected override ListFacts ListOf(UIElement element)
        {
            var itemsControl = element as ItemsControl;
            var list = element as IListLike;
            if (itemsControl == null && list == null) return null;
            return new ListFacts
            {
                Items = list != null ? list.ItemsForHost : itemsControl.Items,
                Containers = list != null ? list.ContainersForHost : itemsControl.Containers,
                SelectedIndex = list != null ? list.SelectedIndexForHost : element is Selector selector ? selector.SelectedIndex : -1,
                Selects = element is Selector || list != null,
                ItemsOnly = itemsControl != null && !(element is Selector) && itemsControl.TemplateRoot == null && list == null,
                IsContainer = child => (itemsControl != null && itemsControl.Containers.Contains(child)) || (list != null && list.ContainersForHost.Contains(child)),
            };
        }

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

        public static UIElement Find(WinRtHost host, string target)
        {
            var shown = FindShown(Roots(host), target);
            if (shown != null) return shown;
            var barItem = BarItems(host).FirstOrDefault(i => string.Equals(MenuText(i), target, StringComparison.OrdinalIgnoreCase));
            if (barItem != null) return barItem;
            return FindHidden(Roots(host), target);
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
