// Stand-in support: what the launcher's `show` prints of the current page (named elements, texts, list items, open popups,
// application bar) and how `tap`/`type`/`pick` find an element by name or shown text; the tree walk is the shared
// StandIn.Xaml.Core.PageTextCore, this class says what the phone's controls show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Shell;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    internal sealed class PageText : PageTextCore<PageText, UIElement>
    {
        public static void Write(PhoneHost host, TextWriter output)
        {
            var frame = host.Frame;
            var content = frame?.Content as UIElement;
            output.WriteLine("page: " + (content?.GetType().FullName ?? "(none)") + (frame?.CurrentSource != null ? " (" + frame.CurrentSource.OriginalString + ")" : ""));
            if (frame != null && frame.TemplateRoot != null) WriteTree(frame.TemplateRoot, output, 1);
            // With the frame's template, the page stands in its ContentPresenter (written with the template's tree).
            if (content != null && (frame.TemplateRoot == null || content.VisualParent == frame)) WriteTree(content, output, 1);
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
            // An element without text of its own (e.g. an icon button) is shown by its accessible name, if it has one.
            return HeaderText(element) ?? System.Windows.Automation.AutomationProperties.GetName(element);
        }

        private static string ContentText(ContentControl control)
        {
            var content = control.Content;
            if (content == null || content is UIElement) return null;
            if (control.ContentVisual != null) return null;
            return content.ToString();
        }

        protected override string AlternateText(UIElement element) => element is ToggleButton toggle ? ContentText(toggle) : null;

        protected override bool IsListedAlways(UIElement element) => element is TextBox || element is PasswordBox || element is AutoCompleteBox;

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

        protected override bool ListsOwnItemTrees => true;

        protected override bool HidesOwnItemTree(UIElement item) => item is ListBoxItem || item is Microsoft.Phone.Controls.ListPickerItem;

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

        public static UIElement Find(PhoneHost host, string target, out IApplicationBarMenuItem barItem)
        {
            barItem = null;
            var shown = FindShown(Roots(host), target);
            if (shown != null) return shown;
            barItem = BarItems(host).FirstOrDefault(i => string.Equals(i.Text, target, StringComparison.OrdinalIgnoreCase));
            if (barItem != null) return null;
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
