/*
 * Adds an attached Text property for RichTextBox that turns plain text into a single paragraph
 * with clickable links. Each change clears the box's blocks and rebuilds them from the new value,
 * so null or an empty string leaves the box empty. The target must be a RichTextBox, because the
 * change handler casts to it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Nokia.OPE.OpeUI.General
{
    public class RichTextBoxBinder : DependencyObject
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(RichTextBoxBinder), new PropertyMetadata(null, OnTextPropertyChanged));

        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(TextProperty);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

        private static Block BuildTextBlock(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            var paragraph = new Paragraph();
            var index = 0;
            foreach (Match link in Regex.Matches(text, @"(?<proto>http(s)?://)?([\w-]+\.)+[\w-]+(/\S\w[\w- ;,./?%&=][^\s.]*)?"))
            {
                if (link.Index > 0)
                {
                    paragraph.Inlines.Add(text.Substring(index, link.Index - index));
                }

                var href = link.Value;
                if (!link.Groups["proto"].Success)
                {
                    href = "http://" + href;
                }

                var fragment = new Hyperlink { NavigateUri = new Uri(href, UriKind.RelativeOrAbsolute), TargetName = "_blank" };
                fragment.Inlines.Add(link.Value);
                paragraph.Inlines.Add(fragment);
                // index marks the end of the last consumed match, so the next plain segment starts
                // there.
                index = link.Index + link.Length;
            }

            if (index < text.Length)
            {
                paragraph.Inlines.Add(text.Substring(index));
            }

            return paragraph;
        }

        private static void OnTextPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var richTextBox = (RichTextBox)dependencyObject;
            // Old content is cleared first so blocks from earlier values don't pile up.
            richTextBox.Blocks.Clear();
            var block = BuildTextBlock((string)dependencyPropertyChangedEventArgs.NewValue);
            if (block != null)
            {
                richTextBox.Blocks.Add(block);
            }
        }
    }
}
